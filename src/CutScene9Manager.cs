/*
 * Plays an eight-line, two-speaker reunion with portraits while the pet is hidden and the player
 * is halted. When the tap count passes the last line, the same frame shows the pet again and
 * restores running, coroutines and audio. It then pauses the game, advances the sequence, spawns
 * the countdown and destroys the cutscene, with no delay and no isExiting guard.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutScene9Manager : CutSceneController {
	public GameObject countdown;
	public GameObject upButton;
	public GameObject downButton;
	public Text upText;
	public Text downText;
	public Image upImage;
	public Image downImage;
	public Sprite aegonSprite;
	public Sprite ailowSprite;
	private Animator animator;
	private PlayerController playerController;
	private GameController gameController;
	private SequenceManager sequenceManager;
	/// <summary>
	/// Found in Awake before Inititalize hides it, because FindWithTag does not return inactive
	/// objects.
	/// </summary>
	private GameObject pet;
	private string [] conversationTemporary = {
		"Aegon: Hey Ailow!!!!",
		"Aegon: Are you okay? You look bad. I am really sorry. It was my fault",
		"Ailow: Just gained a little bruise. But, I am okay.",
		"Ailow: Hey its okay, you helped me. Its only natural that I help my friend too.",
		"Aegon: Thank you so much Ailow. You really saved my life.",
		"Ailow: Enough with the sappy stuff gon-gon. Ill join you to make sure you will be safe",
		"Aegon: Gon-gon? You little critter. HAHAHAHA",
		"Aegon: Lets go, Ailow!"
	};

	void Awake () {
		animator = GetComponent<Animator>();
    	gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
    	sequenceManager = GameObject.FindWithTag("GameController").GetComponent<SequenceManager>();
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		pet = GameObject.FindWithTag("Pet");
    	GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = true;
    	
    	Inititalize();
    	gameController.StopAllCoroutines();
    	playerController.IsRunning = false;
	}
	void Inititalize (){
		buttons = new GameObject [] {upButton, downButton};
		textDialogs = new Text [] {upText, downText};
		imageDialogs = new Image [] {upImage, downImage};
		characterSprites.Add("Aegon:",aegonSprite);
		characterSprites.Add("Ailow:",ailowSprite);

		conversation = conversationTemporary;

		pet.SetActive(false);

		transform.position =  new Vector3(0, 0, playerController.gameObject.gameObject.transform.position.z);

	}

	void Update () {
		animator.SetInteger("taps", taps);

		// With eight lines, the hand-back runs on the tap that makes the count 9. Destroy takes
		// effect only after the current frame's updates, so the two calls below still run once on
		// this pass.
		if(taps > conversation.Length){
			pet.SetActive(true);
			playerController.IsRunning = true;
			gameController.StartAllCoroutines();
    		GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = false;
	    	gameController.PauseGame();
	    	sequenceManager.MoveForward();
	    	Instantiate(countdown);
	    	Destroy(gameObject);
		}
		UpdateDialog();		
		CheckButton();
	}

}
