/*
 * Counts down on screen in unscaled time, so it keeps running while the game is paused. When it
 * ends, it resumes the game if asked to and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownController : MonoBehaviour {

	public Text text;
	public float countdownTarget;
	public bool willResumeGame;

	private GameController gameController;
	private float countdownEnd;


	void Awake () {
		countdownEnd = Time.unscaledTime + countdownTarget;

		if (willResumeGame) {
			gameController = GameObject.FindWithTag ("GameController").GetComponent <GameController>();
		}
	}

	void Update () {
		if (Time.unscaledTime <= countdownEnd) {
			// Seconds are truncated, so with 2.7 s left it shows 2, and below 1 s it shows START!.
			if ((int)(countdownEnd - Time.unscaledTime) > 0) {
				text.text = "" + (int)(countdownEnd - Time.unscaledTime);
			} else {
				text.text = "START!";
			}
		}

		if (Time.unscaledTime > countdownEnd) {
			if (willResumeGame) {
				gameController.ResumeGame ();
			}

			Destroy (this.gameObject);
		}
	}

}
