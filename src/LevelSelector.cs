/*
 * On Start, destroys the game object of any existing SingletonUI instance.
 */
using UnityEngine;

public class LevelSelector : MonoBehaviour {

	void Start() {
		if (SingletonUI.Instance != null) {
			Destroy (SingletonUI.Instance.gameObject);
		}
	}

}
