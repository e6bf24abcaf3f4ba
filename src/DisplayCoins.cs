using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This displays the player's coins in the Upgrade UI display
/// </summary>
public class DisplayCoins : MonoBehaviour {

	private int coins;

	void Start () {
		DataManager.LoadValues ();
	}

	/// <summary>
	/// Reads the stored balance every frame, so spending elsewhere shows at once.
	/// </summary>
	void Update () {
		GetComponent <Text>().text = "" + DataManager.GetCurrentInt ("Coins", 0);
	}
}
