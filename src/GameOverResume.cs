/*
 * Offers a paid continue on the game-over screen. Awake sets the cost once from the saved
 * ResumeCost. A press buys the continue when the saved coins cover it, which revives the player
 * and restarts play behind a countdown.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameOverResume : MonoBehaviour, IPointerDownHandler{

	public GameObject canvas;
	public Text text;
	public GameObject countdown;

	private float cost;

	private PlayerController playerController;
	private GameObjectMover playerMover;
	private GameController gameController;
	private GameObject gameOverUI;

	void Awake() {
		playerController = GameObject.FindWithTag ("Player").GetComponent <PlayerController> ();
		playerMover = GameObject.FindWithTag ("Player").GetComponent <GameObjectMover> ();
		gameController = GameObject.FindWithTag ("GameController").GetComponent <GameController> ();
		gameOverUI = GameObject.FindWithTag ("GameOverUI");

		// The cost, shown and charged, triples once a boss has spawned: ResumeCost 300 costs 900.
		if (gameController.HasBossSpawned) {
			cost = 3 * DataManager.GetInt ("ResumeCost", 300);
		} else {
			cost = DataManager.GetInt ("ResumeCost", 300);
		}
		text.text = "Cost: " + cost + "";
	}

	public void OnPointerDown(PointerEventData data) {
		this.ResumeGame ();
	}

	private void ResumeGame() {
		// With too few coins the press does nothing.
		if (DataManager.GetInt ("Coins", 0) >= cost) {
			DataManager.SetInt ("Coins", DataManager.GetInt ("Coins", 0) - (int)cost);
			// The saved base cost doubles for later resumes, so 300 becomes 600 whether or not
			// this charge was tripled.
			DataManager.SetInt ("ResumeCost", DataManager.GetInt ("ResumeCost", 300) * 2);

			// The player returns with half the initial life, truncated: an initial life of 5 gives
			// 2.
			playerController.setPlayerLife ((int)(playerController.getPlayerInitialLife () / 2f));
			playerMover.willMove = true;
			playerController.IsRunning = true;
			gameController.HasGameEnded = false;
			gameController.GameOver = false;

			Instantiate (countdown);
			gameController.CleanWorld ();
			Destroy (gameOverUI);
		}
	}

	



}
