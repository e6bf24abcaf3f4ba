/*
 * Runs a two-speaker dialogue with portraits while the game is frozen and the player is hidden.
 * Awake pauses the game, hides the game UI, deactivates the player object and cleans the world.
 * The tap cooldown in the base class hides both buttons between taps. After the eleventh line,
 * Exit waits 1.6 unscaled seconds, brings the UI and player back, resumes the game and advances
 * the sequence, with no countdown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CutScene8Manager : CutSceneController {
	public GameObject upButton;
	public GameObject downButton;
	public Text upText;
	public Text downText;
	public Image upImage;
	public Image downImage;
	public Sprite aegonSprite;
	public Sprite ailowSprite;
	public Sprite breesSprite;
	private Animator animator;
	private GameObject playerObject;
	private PlayerController playerController;
	private GameController gameController;
	private SequenceManager sequenceManager;
	/// <summary>
	/// Kept from Awake because FindWithTag returns only active objects, and this one stays inactive
	/// until Exit.
	/// </summary>
	private GameObject gameUI;
	private string [] conversationTemporary = {
		"Brees: Mwahahaha, I have trapped you in Ice",
		"Brees: Now, you will feel the my wrath.",
		"Brees: What?! How did this creature suddenly appear?!",
		"Brees: Nevermind, you will soon die little critter.",
		"Ailow: Hey Aegon, get out of there and beat this icy hag.",
		"Ailow: Be careful next time okay? Ill just rest for a bit.",
		"Aegon: What have you done to Ailow!!",
		"Brees: You destroyed my Ice Trap?!",
		"Aegon: You will pay for what you have done!",
		"Aegon: Ailow, if you can hear me I hope you are okay.",
		"Aegon: I hope I can see you on the next world."

	};

	void Awake () {
		animator = GetComponent<Animator>();
    	gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
    	sequenceManager = GameObject.FindWithTag("GameController").GetComponent<SequenceManager>();
    	playerObject = GameObject.FindWithTag("Player");
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		gameUI = GameObject.FindWithTag("GameUI");
		GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = true;
    	
    	Inititalize();
    	gameController.PauseGame();
    	gameUI.SetActive(false);
    	playerController.IsRunning = false;
		// This comes after Inititalize, which reads the player's position.
		playerController.gameObject.SetActive(false);
    	gameController.CleanWorld();
	}
	void Inititalize (){
		buttons = new GameObject [] {upButton, downButton};
		textDialogs = new Text [] {upText, downText};
		imageDialogs = new Image [] {upImage, downImage};
		// Keys include the colon so they match a line's speaker prefix. Dictionary.Add throws if a
		// key is already present.
		characterSprites.Add("Aegon:",aegonSprite);
		characterSprites.Add("Ailow:",ailowSprite);
		characterSprites.Add("Brees:",breesSprite);

		conversation = conversationTemporary;

		transform.position =  new Vector3(0, 0, playerController.gameObject.gameObject.transform.position.z);
	}

	void Update () {
		animator.SetInteger("taps", taps);

		// Eleven lines, so the exit starts when the count reaches 12.
		if(taps > conversation.Length && !isExiting){
			isExiting = true;
			StartCoroutine(Exit(1.6f));
		}
		UpdateDialog();
		CheckButton();
	}


	public IEnumerator Exit(float delay){
		float endTime = Time.unscaledTime + delay;
		while(Time.unscaledTime < endTime){
			yield return 0;
		}
		playerController.IsRunning = true;
		GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = false;
    	gameUI.SetActive(true);
		// Reactivated through the references held since Awake, since tag lookups cannot find it
		// while it is inactive.
		playerController.gameObject.SetActive(true);
    	gameController.ResumeGame();
    	sequenceManager.MoveForward();
    	Destroy(gameObject);
	}

}
