/*
 * Builds the game-over summary once, on Awake, from the GameController and SurvivalController on
 * the GameController-tagged object. Survival runs get score and distance reward lines, and their
 * combo is compared with the survival record. Other runs compare their combo with the adventure
 * record. Every run then lists distance, coins and enemies defeated.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameOverContent : MonoBehaviour {

	private SurvivalController survivalController;
	private GameController gameController;



	void Awake () {
		survivalController = GameObject.FindWithTag ("GameController").GetComponent <SurvivalController>();
		gameController = GameObject.FindWithTag ("GameController").GetComponent <GameController>();

		DisplayContent ();
	}

	public void DisplayContent() {
		string content = string.Empty;

		if (survivalController.IsSurvivalMode) {
			// A score equal to the saved high score is shown as a new high score.
			if (gameController.Score >= DataManager.GetInt ("HighScore", 0)) {
				content = content + "New High Score: " + gameController.Score + "\n\n";
			} else {
				content = content + "Score: " + gameController.Score + "\n\n";
			}

			content = content + "Distance Reward: " + gameController.DistanceReward + " added to score\n\n";

		}

		if (survivalController.IsSurvivalMode) {
			if (gameController.HighestCombo >= DataManager.GetInt ("HighestComboSurvival", 0)) {
				content = content + "New Highest Combo: " + gameController.HighestCombo + "\n\n";
			} else {
				content = content + "Highest Combo: " + gameController.HighestCombo + "\n\n";
			}
		} else {
			if (gameController.HighestCombo >= DataManager.GetInt ("HighestComboAdventure", 0)) {
				content = content + "New Highest Combo: " + gameController.HighestCombo + "\n\n";
			} else {
				content = content + "Highest Combo: " + gameController.HighestCombo + "\n\n";
			}
		}

		// Distance is truncated to whole metres, so 123.9 shows as 123m.
		content = content + "Distance Traveled: " + (int)gameController.getDistance () + "m\n\n" +
			"Coins Collected: " + gameController.Coins + "\n\n" +
			"Enemies Defeated: " + gameController.getEnemiesDefeated ();

		GetComponent <Text> ().text = content;
	}
}
