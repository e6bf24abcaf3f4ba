/*
 * Shows a level entry as locked when its saved unlock flag is 0 or missing: Start reads the flag,
 * and Deactivate fades the entry, disables its SceneLoader and reveals the lock image.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls the UI Element that toggles the lock state
/// </summary>
public class AdventureUnlockController : MonoBehaviour {

	public int level;
	public int world;
	public GameObject lockImage;



	void Start() {
		lockImage.SetActive (false);

		// The key is built from world and level, so world 2, level 3 reads
		// World-2-Level-3-Unlocked; any nonzero value leaves the entry usable.
		if (DataManager.GetInt ("World-" + world + "-Level-" + level + "-Unlocked", 0) == 0) {
			Deactivate ();
		}

	}

	private void Deactivate() {
		Component[] components = gameObject.GetComponentsInChildren (typeof(Image));
		Component[] texts = gameObject.GetComponentsInChildren (typeof(Text));

		GetComponent <SceneLoader> ().enabled = false;

		Color colorUI = GetComponent <Image>().color;
		colorUI.a = 0.6f;
		GetComponent <Image>().color = colorUI;

		foreach (Image image in components) {
			colorUI = image.color;
			colorUI.a = 0.7f;
			image.color = colorUI;
		}

		foreach (Text text in texts) {
			colorUI = text.color;
			colorUI.a = 0.7f;
			text.color = colorUI;
		}

		lockImage.SetActive (true);
	}
}
