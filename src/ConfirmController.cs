/*
 * Backs a confirm dialog. The opener registers itself with SetSender, and CanAccept shows or hides
 * the accept button and sets its label. Accept or Decline sends the same-named message to that
 * sender, then destroys the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This controls the accept/decline option in some UI Elements
/// </summary>
public class ConfirmController : MonoBehaviour {

	public GameObject acceptButton;

	private GameObject sender;



	public void SetSender(GameObject sender) {
		this.sender = sender;
	}
		
	public void CanAccept(bool canAccept, string text) {
		acceptButton.SetActive (canAccept);

		for (int i = 0; i < acceptButton.transform.childCount; i++) {
			acceptButton.transform.GetChild (i).GetComponent <Text> ().text = text;
		}
	}

	public void Accept() {
		sender.SendMessage ("Accept");
		Destroy (this.gameObject);
	}

	public void Decline() {
		sender.SendMessage ("Decline");
		Destroy (this.gameObject);
	}
}
