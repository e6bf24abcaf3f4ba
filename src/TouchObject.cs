/*
 * Sends OnTouch to at most one collider that enters this trigger outside layer 2 within lifetime
 * seconds of each enable.
 */
using UnityEngine;

public class TouchObject : MonoBehaviour {

	public float lifetime;

	private float endTime;


	void OnEnable() {
		endTime = Time.timeSinceLevelLoad + lifetime;
	}

	void OnDisable() {
		endTime = 0f;
	}

	public void OnTriggerEnter(Collider other) {
		if (Time.timeSinceLevelLoad < endTime && other.gameObject.layer != 2) {
			other.SendMessage ("OnTouch", SendMessageOptions.RequireReceiver);
			endTime = 0f;
		}
	}

}
