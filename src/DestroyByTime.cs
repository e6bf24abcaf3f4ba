/*
 * Removes a spawned object a fixed time after each activation, either returning it to the object
 * pooler or destroying it.
 */
using UnityEngine;
using System.Collections;

public class DestroyByTime : MonoBehaviour {
	public float lifetime;
	public bool willRepool;
	
	
	private ObjectPooler objectPooler;

    void Awake() {
        objectPooler = GameObject.FindWithTag("ObjectPooler").GetComponent<ObjectPooler>();
    }

    /// <summary>
    /// Runs on every activation, so a pooled object gets a fresh timer each time it is reused.
    /// </summary>
    void OnEnable() {
    	if (willRepool) {
			StartCoroutine(RepoolByTime());
    	}else{
			Destroy(gameObject, lifetime);
        	
    	}
    }

	IEnumerator RepoolByTime(){
		yield return new WaitForSeconds(lifetime);
		objectPooler.Repool(gameObject);

	}

	
}
