using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This controls the text value of an UI Element with a text
/// attached that displays a message
/// </summary>
public class MessageUIController : MonoBehaviour {

	public Text[] text;

	private string message;



	/// <summary>
	/// Writes the same message into every entry of text. An empty array changes nothing.
	/// </summary>
	public void DisplayMessage(string message) {
		for (int i = 0; i < text.Length; i++) {
			text [i].text = message;
		}
	}

	public void DestroyMessage() {
		Destroy (this.gameObject);
	}
}
