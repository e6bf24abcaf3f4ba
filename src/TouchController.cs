/*
 * On a pointer press, places a pooled touch effect for the player's current element at the touch
 * point in world space. Fire form overrides the element with index 3, so the touch array needs at
 * least four entries.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchController : MonoBehaviour, IPointerDownHandler {

	public GameObject[] touch;

	private PlayerController playerController;
	private ObjectPooler objectPooler;

	void Start() {
		playerController = GameObject.FindWithTag ("Player").GetComponent <PlayerController> ();
		objectPooler = GameObject.FindWithTag ("ObjectPooler").GetComponent <ObjectPooler> ();
	}

	public void OnPointerDown(PointerEventData data) {
		int currentElement = playerController.HasFireForm ? 3 : playerController.getCurrentElement();

		Vector3 touchPosition = data.position;
		Vector3 objectPosition = Camera.main.ScreenToWorldPoint ((Vector3)touchPosition);
		// The height is fixed at 10, whatever the screen conversion gives.
		objectPosition.y = 10;

		GameObject touchEffect = objectPooler.getTouchEffect (touch [currentElement].name);

		touchEffect.transform.position = objectPosition;
		touchEffect.transform.rotation = Quaternion.Euler (90, 90, 0);
	}
}
