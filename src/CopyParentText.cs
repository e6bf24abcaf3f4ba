/*
 * Mirrors the parent object's UI Text into this object's Text every frame, assigning only when the
 * two differ.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyParentText : MonoBehaviour {


	Text text;
	Text parentText;

	void Start () {
		text = GetComponent<Text>();
		parentText = gameObject.transform.parent.GetComponent<Text>();
	}
	
	void Update () {
		if(!text.text.Equals(parentText.text)){
			text.text = parentText.text;
		}
	}
}
