using UnityEngine;

/// <summary>
/// Holds the prices and maximum levels of the upgrades, and buys them with the saved coins.
/// Levels are stored from 0; a table of n prices gives a maximum level of n.
/// </summary>
public class UpgradeController : MonoBehaviour {

	private int[] lifePrices = new int[] { 500, 1000, 2000 };
	private float[] lifeValues = new float[] { 300, 350, 400, 450 };
	private int[] abilityPrices = new int[] { 800, 1600, 3200 };
	private int[] powerUpPrices = new int[] { 400, 800, 1600 };
	private int maxChargePrice = 2500;
	private int maxChargeUpgrade = 3;



	public void PurchaseLife() {
		int level = DataManager.GetInt ("PlayerLife-Level", 0);
		if (level < getMaxLifeLevel () && Spend (lifePrices [level])) {
			DataManager.SetInt ("PlayerLife-Level", level + 1);
			DataManager.SetFloat ("PlayerLife", lifeValues [level + 1]);
		}
	}

	/// <summary>
	/// An ability is bought only after its "-Unlocked" key is 1.
	/// </summary>
	public void PurchaseAbility(string key) {
		int level = DataManager.GetInt (key + "-Level", 0);
		if (DataManager.GetInt (key + "-Unlocked", 0) == 1 && level < getMaxAbilityLevel () && Spend (abilityPrices [level])) {
			DataManager.SetInt (key + "-Level", level + 1);
		}
	}

	public void PurchasePowerUp(string key) {
		int level = DataManager.GetInt (key + "-Level", 0);
		if (level < getMaxPowerUpLevel () && Spend (powerUpPrices [level])) {
			DataManager.SetInt (key + "-Level", level + 1);
		}
	}

	public void PurchaseCharge() {
		int maxCharge = DataManager.GetInt ("MaxCharge", 1);
		if (maxCharge < getMaxChargeUpgrade () && Spend (maxChargePrice)) {
			DataManager.SetInt ("MaxCharge", maxCharge + 1);
		}
	}

	/// <summary>
	/// Takes the price from the saved coins; with too few coins nothing is spent.
	/// </summary>
	private bool Spend(int price) {
		int coins = DataManager.GetInt ("Coins", 0);
		if (coins < price) {
			return false;
		}
		DataManager.SetInt ("Coins", coins - price);
		return true;
	}

	public int getMaxLifeLevel() {
		return lifePrices.Length;
	}

	public int getLifePrices(int level) {
		return lifePrices [level];
	}

	public int getMaxAbilityLevel() {
		return abilityPrices.Length;
	}

	public int getAbilityPrices(int level) {
		return abilityPrices [level];
	}

	public int getMaxPowerUpLevel() {
		return powerUpPrices.Length;
	}

	public int getPowerUpPrices(int level) {
		return powerUpPrices [level];
	}

	public int getMaxChargeUpgrade() {
		return maxChargeUpgrade;
	}

	public int getMaxChargePrice() {
		return maxChargePrice;
	}
}
