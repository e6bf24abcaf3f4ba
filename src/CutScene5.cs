/*
 * A dialog cut scene. Start looks up the controllers, fills the inherited dialog fields, stops the
 * game coroutines, hides the UI, mutes the world and halts the player. Update feeds the tap count
 * to the animator and drives the inherited dialog and button updates. When the taps pass the 19
 * lines, it restores the play state, advances the sequence, spawns the countdown and destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutScene5 : CutSceneController {

	#region Prefabs
	public GameObject countdown;
	#endregion

	#region Buttons
	public GameObject upButton, downButton;
	#endregion
	
	#region Texts
	public Text upText, downText;
	#endregion 

	#region Images
	public Image upImage, downImage;
	#endregion 

	#region Sprites
	public Sprite aegonSprite, ailowSprite;
	#endregion 

	#region Controllers
	Animator animator;
	PlayerController playerController;
	GameController gameController;
	SequenceManager sequenceManager;
	GameObject gameUI;
	#endregion 

	#region Conversation
	string[] conversationTemporary = { 
		"Ailow: Congratulations! You have defeated Derethor.",					
		"Ailow: You are one amazing guy!",			
		"Aegon: Thank you! Man, that warlord is very hard to beat",			
		"Ailow: Well, you have to defeat two more if you want to go home.",		
		"Aegon: Oh man. But, you are right I must be stronger and fight them with all my might.",		
		"Ailow: Hmmm, its seems that you gained an ability.",			
		"Aegon: Yeah, I now have the Goswit Ability.",		
		"Ailow: Nice, do you know how to use it?",
		"Aegon: Not that much.",		
		"Ailow: Okay, this bar is the Armor Bar. It indicates the durability of your Goswit ability.",		
		"Ailow: This is an ability, it must be charged in order to be used.",		
		"Ailow: You must defeat enemies to charge it, abilities are gained by defeating bosses.",		
		"Ailow: Goodluck, defeating Brees the warlord of this world. She is the annoying one.",		
		"Ailow: I dont know who is the warlord of Zarrith, better prepare.",
		"Aegon: Got it. I will be. Hey, how can you transport to this dimension? Did you use a portal?",
		"Ailow: Hmmm, I don't really know how. But, its an ability that I seem to possess.",
		"Aegon: Oh okay. That is one neat ability.",
		"Ailow: Yeah, it is. I will going now.",
		"Aegon: Thank you again little bud. See you around.",
	};
	#endregion 

	void Start () {
		animator = GetComponent<Animator>();
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		sequenceManager = GameObject.FindWithTag("GameController").GetComponent<SequenceManager>();
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		gameUI = GameObject.FindWithTag("GameUI");
		// Must follow the lookups above, because Inititalize calls gameController.ResumeGame and
		// reads the player's position.
		Inititalize();
		gameController.StopAllCoroutines();
		gameUI.SetActive(false);
		GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = true;
		playerController.IsRunning = false;
	}

	void Inititalize(){
		buttons = new GameObject[]{upButton, downButton};
		textDialogs = new Text[]{upText, downText};
		imageDialogs = new Image[]{upImage, downImage};
		characterSprites.Add("Aegon:", aegonSprite);
		characterSprites.Add("Ailow:", ailowSprite);
		conversation = conversationTemporary;
		// The game is resumed here and paused again in Exit just before the countdown spawns.
		gameController.ResumeGame();
		transform.position = new Vector3(0, 0, playerController.gameObject.gameObject.transform.position.z);
	}

	void Update () {
		animator.SetInteger("taps", taps);
		// With 19 lines this fires when taps reaches 20; the object is destroyed at the end of
		// that frame, so Exit runs once.
		if(taps > conversation.Length){
			Exit();
		}
		UpdateDialog();
		CheckButton();
	}

	void Exit(){
		// Reverses what Start set up: running, the game coroutines, the world audio and the game
		// UI come back in that order.
		playerController.IsRunning = true;
		gameController.StartAllCoroutines();
		
		GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = false;
		gameUI.SetActive(true);
		// The game is left paused when the countdown is spawned, and this class does not resume it
		// afterwards.
		gameController.PauseGame();
		sequenceManager.MoveForward();
		Instantiate(countdown);
		Destroy(gameObject);
	}
}
