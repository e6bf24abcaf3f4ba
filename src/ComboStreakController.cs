/*
 * Plays a streak animation when the GameController combo reaches 20, 35, 50 and so on, and shows
 * that combo for 2.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboStreakController : MonoBehaviour {

	public Text comboValue;

	private Animator animator;
	private GameController gameController;

	private int targetStreak;
	private int initialTargetStreak = 20;
	private int targetStreakConstant = 15;

	private float displayEndTime;
	private float displayDuration = 2.5f;



	void Start () {
		gameController = GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
		animator = GetComponent<Animator> ();
	}

	void Update () {
		DisplayStreak ();
	}

	private void DisplayStreak() {
		if (gameController.Combo == 0) {
			targetStreak = initialTargetStreak;
		}

		if (gameController.Combo == targetStreak) {
			comboValue.text = gameController.Combo + "";
			comboValue.GetComponent<Text>().text = gameController.Combo + "";
			// Only an exact match triggers, and each hit moves the target up by 15, so after 20
			// the next announcement is at 35.
			targetStreak += targetStreakConstant;

			animator.SetBool ("hasAcquiredTarget", true);
			displayEndTime = Time.timeSinceLevelLoad + displayDuration;
		}

		// The flag stays on until 2.5 s after the latest hit.
		if (Time.timeSinceLevelLoad > displayEndTime) {
			animator.SetBool ("hasAcquiredTarget", false);
		}
	}
}
