/*
 * Tracks the run's highest combo each frame. On StoreStatistics or application quit, it merges the
 * run's GameController totals into DataManager's current values and saves them. Survival mode
 * (GameMode 1) also updates score, distance and daily records. SaveCoins and StoreStatistics
 * change GameController's Coins and Score themselves, so each call adds LifeReward and
 * DistanceReward once more.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticsController : MonoBehaviour {

	GameController gameController;


	/// <summary>
	/// savedCoins holds the Coins total already written, so SaveCoins adds only the difference:
	/// with 50 saved and 80 now collected, it writes 30 more.
	/// </summary>
	private int savedCoins;


	void Awake() {
		gameController = GetComponent <GameController> ();
		DataManager.LoadValues ();
	}

	void Update() {

		// This keeps a running maximum: combos 3, 7 and then 2 leave HighestCombo at 7.
		if (gameController.Combo > gameController.HighestCombo) {
			gameController.HighestCombo = gameController.Combo;
		}
	}

	void OnApplicationQuit() {
		StoreStatistics ();
	}

	public void StoreStatistics() {
		SaveCoins ();
		ComboSave ();

		// The distance reward is folded into Score before the survival records below compare
		// against it.
		gameController.Score = gameController.Score + gameController.DistanceReward;


		DataManager.SetCurrentInt ("EnemiesDefeated", DataManager.GetCurrentInt ("EnemiesDefeated", 0) + gameController.getEnemiesDefeated ());
		DataManager.SetCurrentInt ("Distance", DataManager.GetCurrentInt ("Distance", 0) + (int)gameController.getDistance ());

		if (DataManager.GetCurrentInt ("GameMode", 0) == 1) {
			DataManager.SetCurrentInt ("Score", gameController.Score);

			if (gameController.getDistance () > DataManager.GetCurrentInt ("FarthestDistance", 0)) {
				// Distance is rounded to two decimals and then truncated, so 123.456 is stored as
				// 123.
				DataManager.SetCurrentInt ("FarthestDistance", (int)RoundUp (2, gameController.getDistance ()));
			}

			if (gameController.Score > DataManager.GetCurrentInt ("HighScore", 0)) {
				DataManager.SetCurrentInt ("HighScore", gameController.Score);
			}

			if (gameController.Score > DataManager.GetCurrentInt ("DailyHighScore", 0)) {
				DataManager.SetCurrentInt ("DailyHighScore", gameController.Score);
			}

			if (gameController.getEnemiesDefeated () > DataManager.GetCurrentInt ("HighestEnemiesDefeated", 0)) {
				DataManager.SetCurrentInt ("HighestEnemiesDefeated", gameController.getEnemiesDefeated ());
			}
		}

		// EnemyKills entries 0, 1 and 2 are the water, fire and earth counts. Each is stored for
		// this run and also added to its running total.
		DataManager.SetCurrentInt ("WaterEnemyKills", gameController.EnemyKills [0]);
		DataManager.SetCurrentInt ("TotalWaterEnemyKills", DataManager.GetCurrentInt ("TotalWaterEnemyKills", 0) + gameController.EnemyKills [0]);

		DataManager.SetCurrentInt ("FireEnemyKills", gameController.EnemyKills [1]);
		DataManager.SetCurrentInt ("TotalFireEnemyKills", DataManager.GetCurrentInt ("TotalFireEnemyKills", 0) + gameController.EnemyKills [1]);

		DataManager.SetCurrentInt ("EarthEnemyKills", gameController.EnemyKills [2]);
		DataManager.SetCurrentInt ("TotalEarthEnemyKills", DataManager.GetCurrentInt ("TotalEarthEnemyKills", 0) + gameController.EnemyKills [2]);


		// Achievement checks receive the element index and this run's kill count, not the total.
		PostDataController.AchievementEnemyDefeated (0, DataManager.GetCurrentInt ("WaterEnemyKills", 0));
		PostDataController.AchievementEnemyDefeated (1, DataManager.GetCurrentInt ("FireEnemyKills", 0));
		PostDataController.AchievementEnemyDefeated (2, DataManager.GetCurrentInt ("EarthEnemyKills", 0));


		// All the SetCurrentInt changes above are committed by this final SaveValues call.
		DataManager.SaveValues ();
	}

	public void ComboSave() {
		if (DataManager.GetCurrentInt ("GameMode", 0) == 1) {

			if (gameController.HighestCombo > DataManager.GetCurrentInt ("HighestComboSurvival", 0)) {
				DataManager.SetCurrentInt ("HighestComboSurvival", gameController.HighestCombo);
			}


			if (gameController.HighestCombo > DataManager.GetCurrentInt ("DailyHighestComboSurvival", 0)) {
				DataManager.SetCurrentInt ("DailyHighestComboSurvival", gameController.HighestCombo);
			}

		} else {

			if (gameController.HighestCombo > DataManager.GetCurrentInt ("HighestComboAdventure", 0)) {
				DataManager.SetCurrentInt ("HighestComboAdventure", gameController.HighestCombo);
			}

		}
	}

	public void SaveCoins() {
		gameController.Coins = gameController.Coins + gameController.LifeReward;

		int coins = gameController.Coins - savedCoins;
		savedCoins = gameController.Coins;
		DataManager.SetCurrentInt ("Coins", DataManager.GetCurrentInt ("Coins", 0) + coins);
	}

	private float RoundUp(float decimalPlaces, float value) {
		// RoundUp(2, 3.14159) scales by 100, rounds to 314 and returns 3.14; Mathf.Round sends
		// exact halves to the even integer.
		decimalPlaces = Mathf.Pow (10, decimalPlaces);

		return Mathf.Round (value * decimalPlaces) / decimalPlaces;
	}

}
