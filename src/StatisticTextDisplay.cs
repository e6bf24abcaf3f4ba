/*
 * Fills one end-of-run statistic text, chosen by id, once on Awake from GameController and saved
 * DataManager values. GameMode 1 selects the survival records and any other mode the adventure
 * records.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticTextDisplay : MonoBehaviour {

	public string id;

	private Text text;
	private GameController gameController;


	void Awake () {
		gameController = GameObject.FindWithTag ("GameController").GetComponent <GameController> ();
		text = GetComponent <Text> ();

		Display ();
	}

	void Display() {
		if (id.Equals ("HighScore")) {
			DisplayScore ();
		}

		// This is a separate if rather than an else-if, so a HighScore id also runs through the
		// chain below; none of the later ids match it, so its text is kept.
		if (id.Equals ("DailyHighScore")) {
			DisplayDailyScore ();
		} 

		else if (id.Equals ("HighestCombo")) {
			DisplayCombo ();
		} 

		else if (id.Equals ("Distance")) {
			text.text = "Distance Traveled: "+(int)gameController.getDistance()+"m";

		} 

		else if (id.Equals ("Coins")) {
			text.text = "Coins Collected: " + gameController.Coins;
		} 

		else if (id.Equals ("EnemiesDefeated")) {
			text.text = "Enemies Defeated: "+gameController.getEnemiesDefeated();
		} 

		else if (id.Equals ("LifeReward")) {
			text.text = "Life Reward: "+gameController.LifeReward +" coins";
		}
	}

	void DisplayScore() {
		if (DataManager.GetInt ("GameMode", 0) == 1) {

			if (gameController.Score >= DataManager.GetInt ("HighScore", 0)) {
				text.text = "New High Score: " + gameController.Score;
			} else {
				// Only this branch adds DistanceReward to the shown score: Score 100 with a reward
				// of 20 shows Score: 120.
				text.text = "Score: "+(gameController.Score+gameController.DistanceReward);
			}

			text.text = text.text + "\nDistance Reward: " + gameController.DistanceReward + " added to score";

		} else {
			text.text = string.Empty;
		}
	}

	void DisplayDailyScore() {
		// Here only a score strictly above the saved daily best counts, and only in GameMode 1;
		// otherwise the text is cleared.
		if (gameController.Score > DataManager.GetInt ("DailyHighScore", 0) && DataManager.GetInt ("GameMode", 0) == 1) {
			text.text = "New Daily High Score: "+gameController.Score;
		} else {
			text.text = string.Empty;
		}
	}

	void DisplayCombo() {
		int highestCombo = 0;

		if (DataManager.GetInt ("GameMode", 0) == 1) {
			highestCombo = DataManager.GetInt ("HighestComboSurvival", 0);
		} else {
			highestCombo = DataManager.GetInt ("HighestComboAdventure", 0);
		}


		// The combo text is empty only when both World and GameMode are saved as 0.
		if (DataManager.GetInt ("World", 0) == 0 && DataManager.GetInt ("GameMode", 0) == 0) {
			text.text = string.Empty;
		} else if (gameController.HighestCombo >= highestCombo) {
			text.text = "New Highest Combo: "+gameController.HighestCombo;
		} else {
			text.text = "Highest Combo: "+gameController.HighestCombo;
		}
	}
}
