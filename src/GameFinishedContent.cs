/*
 * Builds the level-complete summary text once, on Awake, from the run totals of the
 * GameController-tagged object.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameFinishedContent : MonoBehaviour {

	private GameController gameController;



	void Awake () {
		gameController = GameObject.FindWithTag ("GameController").GetComponent <GameController>();
		DisplayContent ();
	}


	public void DisplayContent() {
		string content = string.Empty;
		content = content + "You have completed the level!\n\n" +
			"Distance Traveled: "+ (int)gameController.getDistance() + "m\n\n" +
			"Coins Collected: " + gameController.Coins + "\n\n" +
			"Life Reward: " + gameController.LifeReward + " coins\n\n" +
			"Enemies Defeated: " + gameController.getEnemiesDefeated();

		// The combo line is added only when the saved World value is nonzero. A combo equal to the
		// saved adventure best is reported as a new highest combo.
		if (DataManager.GetInt ("World", 0) != 0) {
			if (gameController.HighestCombo >= DataManager.GetInt ("HighestComboAdventure", 0)) {
				content = content + "\n\nNew Highest Combo: " + gameController.HighestCombo + "\n\n";
			} else {
				content = content + "\n\nHighest Combo in Game: " + gameController.HighestCombo + "\n\n";
			}
		}

		GetComponent <Text> ().text = content;
	}

}
