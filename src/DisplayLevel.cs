using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This displays the level of the item in the Upgrade UI display
/// </summary>
public class DisplayLevel : MonoBehaviour {
	
	public string key;
	public bool isCharge;

	public Text text;



	void Awake() {
		DataManager.LoadValues ();
	}

	void Update() {
		if (isCharge) {
			// Charge shows MaxCharge as stored, defaulting to 1.
			text.text = "" + DataManager.GetCurrentInt ("MaxCharge", 1);
		} else {
			// Levels are stored from 0 and shown from 1: a stored 0 shows "1".
			text.text = ""+(DataManager.GetCurrentInt(key+"-Level", 0)+1);
		}
	}
}
