/*
 * Keeps the first SingletonUI alive across scene loads and destroys any later copy's whole object.
 */
using UnityEngine;

public class SingletonUI : MonoBehaviour {

	private static SingletonUI instance = null;
	public static SingletonUI Instance{
		get { return instance; }
	}

	void Awake() {
		if(instance != null && instance != this){
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad (this.gameObject);
	}
}
