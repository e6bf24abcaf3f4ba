/*
 * Each frame, shows the next upgrade price for one item, or a status text instead. The item kind
 * is chosen by four flags, checked in order, and the first true one wins. The current level comes
 * from DataManager under key plus -Level, and UpgradeController supplies the prices and maximum
 * levels.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This controls the cost of the item in the Upgrade UI display
/// </summary>
public class DisplayPrice : MonoBehaviour {

	public Text text;
	public string key;

	public bool isPlayerLife;
	public bool isAbility;
	public bool isPowerUp;
	public bool isCharge;

	private UpgradeController upgradeController;



	void Awake() {
		upgradeController = GameObject.FindWithTag ("UpgradeController").GetComponent <UpgradeController> ();
		DataManager.LoadValues ();
	}

	void Update() {
		if (isPlayerLife) {
			// Only an exact match with the maximum level counts as fully upgraded; any other level
			// is passed to the price lookup.
			if (DataManager.GetCurrentInt (key + "-Level", 0) == upgradeController.getMaxLifeLevel ()) {
				text.text = "Fully Upgraded";
			} else {
				text.text = upgradeController.getLifePrices(DataManager.GetCurrentInt (key + "-Level", 0)) + "";
			}

		} else if (isAbility) {
			// Abilities also need the key plus -Unlocked flag set to 1 before any price shows.
			if (DataManager.GetCurrentInt (key + "-Unlocked", 0) == 1) {
				if (DataManager.GetCurrentInt (key + "-Level", 0) == upgradeController.getMaxAbilityLevel ()) {
					text.text = "Fully Upgraded";
				} else {
					text.text = upgradeController.getAbilityPrices(DataManager.GetCurrentInt (key + "-Level", 0)) + "";
				} 
			} else {
				text.text = "Not yet Unlocked";
			}

		} else if (isPowerUp) {
			if (DataManager.GetCurrentInt (key + "-Level", 0) == upgradeController.getMaxPowerUpLevel ()) {
				text.text = "Fully Upgraded";
			} else {
				text.text = upgradeController.getPowerUpPrices(DataManager.GetCurrentInt (key + "-Level", 0)) + "";
			} 

		} else if (isCharge) {
			if (DataManager.GetCurrentInt ("MaxCharge", 1) == upgradeController.getMaxChargeUpgrade ()) {
				text.text = "Fully Upgraded";
			} else {
				text.text = upgradeController.getMaxChargePrice () + "";
			}
		}
	}
}
