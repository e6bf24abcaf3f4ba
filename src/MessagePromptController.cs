/*
 * Fills a prompt's image, title and description from the caller's values, and removes the whole
 * prompt object through DestroyMessage.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessagePromptController : MonoBehaviour {

	public Image image;
	public Text textTitle;
	public Text textDescription;


	public void DisplayMessage(Sprite image, string textTitle, string textDescription) {
		this.image.sprite = image;
		this.textTitle.text = textTitle;
		this.textDescription.text = textDescription;
	}

	public void DestroyMessage() {
		Destroy (this.gameObject);
	}
}
