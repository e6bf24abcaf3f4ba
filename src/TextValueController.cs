/*
 * Keeps a HUD text showing distance, coins, score or multiplier, chosen by textID, and refreshes
 * it every frame once activated. Activate runs on Start and on each later re-enable. When the text
 * is survival-only and GameMode is 0, Activate hides the text and its background.
 */
using UnityEngine;
using UnityEngine.UI;


public class TextValueController : MonoBehaviour {

	public int textID;
	public bool isSurvivalModeOnly;

	public GameObject background;

	private Text textComponent;
	private string textValue;

	private bool hasStarted;
	private bool isActivated;
	private GameController gameController;


	void Start () {
		gameController = GameObject.FindWithTag ("GameController").GetComponent <GameController>();
		textComponent = GetComponent <Text> ();

		Activate ();

		// OnEnable also runs before Start on the first enable; hasStarted limits it to later
		// re-enables, so Activate runs once per enable.
		hasStarted = true;
	}

	void OnEnable() {
		if (hasStarted) {
			Activate ();
		}
	}

	void Update () {
		if (isActivated) {
			DisplayText ();
		}
	}

	public void Activate() {
		isActivated = true;

		if (isSurvivalModeOnly && DataManager.GetCurrentInt ("GameMode", 0) == 0) {
			this.gameObject.SetActive (false);  
			background.SetActive (false);
		}
	}

	private float RoundUp(float decimalPlaces, float value) {
		decimalPlaces = Mathf.Pow (10, decimalPlaces);

		return Mathf.Round (value * decimalPlaces) / decimalPlaces;
	}
		

	void CheckTextValue() {
		switch (textID) {
		case 0:	
			// Distance is rounded to two decimals, then cut to whole metres, so 45.678 shows as
			// 45m.
			textValue = (int)RoundUp (2, gameController.getDistance ()) + "m";
			break;

		case 1:	
			textValue = RoundUp (2, gameController.Coins) + "";
			break;

		case 2:	
			textValue = RoundUp (2, gameController.Score) + "";
			break;

		case 3:
			textValue = RoundUp (2, gameController.Multiplier) + "";
			break;
		}
	}

	void DisplayText() {
		CheckTextValue ();

		if (!textComponent.text.Equals (textValue)) {
			textComponent.text = textValue;
		}
	}
		
}
