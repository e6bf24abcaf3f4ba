/*
 * Shows the player's combo from GameController and hides the value and label while the combo is
 * below 3. It also sets an animator flag on each change. Each frame, Change compares against the
 * combo that the previous frame's Display stored, so a new value sets the flag one frame after it
 * arrives.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls the UI Element that displays the player's current combo value
/// </summary>
public class ComboController : MonoBehaviour {

	public int combo;
	public Text comboValue;
	public Text comboLabel;

	private GameController gameController;
	private Animator animator;
	private float duration = 0.5f;

	private bool hasChanged;
	private float changeEndTime;
	private int previousCombo;
	private int displayMark = 3;



	void Start () {
		gameController = GameObject.FindWithTag ("GameController").GetComponent<GameController> ();
		animator = GetComponent<Animator> ();
	}

	void Update () {
		Change ();
		Display ();
	}

	private void Change() {
		if (combo != previousCombo) {
			previousCombo = combo;
			animator.SetBool ("hasChanged", true);
			// The flag stays set until duration (0.5 s) after the latest change: a change at 10.0
			// s clears it once the time passes 10.5 s.
			changeEndTime = Time.timeSinceLevelLoad + duration;
		}

		if (Time.timeSinceLevelLoad > changeEndTime) {
			animator.SetBool ("hasChanged", false);
		}

	}

	private void Display() {
		bool isActive = false;
		combo = gameController.Combo;
		animator.SetInteger ("ComboValue", combo);
		comboValue.text = combo + "";
		comboValue.GetComponent<Text> ().text = combo + "";

		if (combo >= displayMark) {
			isActive = true;
		} else {
			isActive = false;
		}

		comboValue.gameObject.SetActive (isActive);
		comboLabel.gameObject.SetActive (isActive);
	}
}
