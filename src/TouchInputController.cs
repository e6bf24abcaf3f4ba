/*
 * Forwards each new touch to the first collider its camera ray hits, by sending OnTouch to that
 * object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchInputController : MonoBehaviour {


	public GameObject[] touch;

	private PlayerController playerController;


	void Start () {
		playerController = GameObject.FindWithTag ("Player").GetComponent <PlayerController> ();
	}


	// Touches last one frame, so they are read once a frame; while the game is paused they are
	// ignored.
	void Update () {

		if (Input.touchCount > 0 && Time.timeScale > 0) { 
			foreach (Touch touch in Input.touches) {

				Ray ray = Camera.main.ScreenPointToRay (touch.position);

				// Only the Began phase counts, so a held or moving finger triggers once.
				if (touch.phase == TouchPhase.Began) {
					RaycastHit hit;

					// A touch that hits nothing is ignored. A hit object without an OnTouch
					// receiver makes SendMessage raise an error because of RequireReceiver.
					if(Physics.Raycast (ray, out hit)) {
						GameObject recipient = hit.transform.gameObject;
						recipient.SendMessage("OnTouch", SendMessageOptions.RequireReceiver);
					}
				}
			}
		}
	}

	void InstantiateTouchEffect(Vector3 touchPosition) {
		int currentElement = playerController.HasFireForm ? 3 : playerController.getCurrentElement();

		Vector3 objectPosition = Camera.main.ScreenToWorldPoint (touchPosition);
		objectPosition.y = 10;

		Instantiate (touch [currentElement], objectPosition, Quaternion.Euler (90, 90, 0));
	}

}
