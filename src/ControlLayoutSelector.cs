/*
 * Opens a confirmation prompt when a layout tile is pressed, and saves the tile's layoutId as the
 * enabled layout when the prompt calls Accept back.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This selects which control layout is enabled
/// </summary>
public class ControlLayoutSelector : MonoBehaviour, IPointerDownHandler {


	public int layoutId;
	public GameObject promptObject;

	public GameObject messageObject;

	public Sprite image;
	public string textTitle;
	public string textDescription;



	public void OnPointerDown(PointerEventData data) {
		// The choose button is shown only when this layout is not already the saved one.
		bool canChoose = DataManager.GetInt("EnabledLayout", 0) != layoutId ? true : false;

		GameObject prompt = Instantiate (promptObject) as GameObject;

		prompt.SendMessage ("SetSender", this.gameObject);
		prompt.GetComponent <ConfirmController> ().CanAccept (canChoose, "CHOOSE");
		prompt.GetComponent <MessagePromptController> ().DisplayMessage (image, textTitle, textDescription);
	}

	public void Accept() {
		DataManager.SetInt ("EnabledLayout", layoutId);

		// The shown numbering starts at one, so layoutId 0 is announced as Control Layout 1.
		string message = "Control Layout " + (layoutId + 1) + " has been selected.";
		GameObject messageDisplay = Instantiate (messageObject) as GameObject;
		messageDisplay.GetComponent<MessageUIController>().DisplayMessage (message);
	}

	public void Decline() {

	}

}
