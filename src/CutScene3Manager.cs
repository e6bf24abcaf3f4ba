/*
 * The first tutorial cut scene. It mutes the world, hides the game UI and stops the player, then
 * steps through dialog. Each frame the animator receives the tap count, the number of children
 * still under defeatableEnemies, and how many 30-point chunks of life the player has lost. At two
 * dialog steps, tapping is blocked until the player has taken enough damage. On exit, life is
 * refilled; running, coroutines, audio and UI are restored; the sequence advances and a countdown
 * spawns with the game paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutScene3Manager : CutSceneController {

	#region Prefabs
	public GameObject defeatableEnemies;
	public GameObject countdown;
	#endregion

	#region Buttons
	public GameObject upButton, downButton;
	#endregion

	#region Pool Objects
	public GameObject[] poolableObjects;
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

	#region Variables
	int attainedDamage = 0;
	#endregion 

	#region Controllers
	Animator animator;
	PlayerController playerController;
	GameController gameController;
	SequenceManager sequenceManager;
	GameObject gameUI;
	ObjectPooler objectPooler;
	#endregion 

	#region Conversation
	string[] conversationTemporary = { 
		"Aegon: Where am I?",					
		"Aegon: How did I get here?",					
		"Ailow: Hey there!",				
		"Ailow: Apparently, you are not from this dimension stranger",					
		"Ailow: I am Ailow, what is your name?",			
		"Aegon: I am Aegon, where are we?",				
		"Ailow: We are in the world of Brisbane. One of the three worlds of the Moonset Dimension",				
		"Aegon: What?! How did I end up here!!",				
		"Aegon: Do know you a way to get out of this dimension?",				
		"Ailow: Hmmm, I remember when a warlord dies a portal will open.",				
		"Ailow: However, I dont know where will you end up after entering the portal.",				
		"Aegon: Risky, but, those portals might be my best chance out of here.",				
		"Ailow: Oh no! Where did these earth creatures came from?",				
		"Ailow: Please, help me! From your aura I can sense that you can control elements.",				
		"Aegon: Woah, you knew that just from sensing me?",		
		"Aegon: You are right I control elements with my guantlet, Obra.",
		"Aegon: I can use the buttons on the bottom right to select elements.",
		"Aegon: This will indicate the element the selected.",
		"Ailow: Okay, can you please tap the enemies surrounding me!!",
		"Ailow: Phew, thank you so much!",
		"Ailow: As a token of gratitude, I will give you significant information",
		"Ailow: When you collide with an enemy you will be damaged.",
		"Ailow: When an enemy passes the screen you will also be damaged. Rough huh?",
		"Ailow: This bar is your life bar. Be aware of it constantly.",
		"Ailow: This bar is the progress bar. It indicates your progress in the current level.",
		"Ailow: Thats all for now, goodluck hunting warlords!",
		"Aegon: Alright, thank you!",
		"Aegon: Oh no! Obra has run out of power. But, I can use kinetic energy as a substitute",
		"Aegon: Looks like I must run in order to use Obra.", 		
	};
	#endregion 

	#region Initialization
	void Awake () {
		// Inititalize only fills inherited fields, so it can run before the controllers are found.
		Inititalize();
		animator = GetComponent<Animator>();
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		sequenceManager = GameObject.FindWithTag("GameController").GetComponent<SequenceManager>();
		gameUI = GameObject.FindWithTag("GameUI");
		GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = true;
		objectPooler = GameObject.FindWithTag("ObjectPooler").GetComponent<ObjectPooler>();
		gameController.StopAllCoroutines();
		gameUI.SetActive(false);
		playerController.IsRunning = false;
	}

	void Inititalize(){
		buttons = new GameObject[]{upButton, downButton};
		textDialogs = new Text[]{upText, downText};
		imageDialogs = new Image[]{upImage, downImage};
		characterSprites.Add("Aegon:", aegonSprite);
		characterSprites.Add("Ailow:", ailowSprite);
		conversation = conversationTemporary;
	}
	#endregion 

	void Update () {
		animator.SetInteger("enemyCount", defeatableEnemies.transform.childCount);
		animator.SetInteger("taps", taps);
		// getAttainedDamage also sets canTap, so calling it here every frame keeps the tap gate
		// current.
		animator.SetInteger("attainedDamage", getAttainedDamage());
		// With 29 lines, Exit runs once taps reaches 30; Destroy applies at the end of the frame,
		// so Exit runs only once.
		if(taps > conversation.Length){ 
			Exit();
		}
		UpdateDialog();
		CheckButton();
	}

	public int getAttainedDamage(){
		// canTap is reset to true on every call and is cleared only by the check below.
		canTap = true;
		// The cast truncates the life difference, then integer division by 30 follows: losing 45
		// life gives 1 and losing 60 gives 2.
		attainedDamage = (int)(playerController.getPlayerInitialLife() - playerController.getPlayerLife() ) / 30;
		// Because && binds tighter than ||, at taps 22 the player must have lost at least 30 life,
		// and from taps 23 on at least 60, before tapping is allowed.
		if (attainedDamage < 1 && taps > 21 || attainedDamage < 2 && taps > 22){
			canTap = false;
		}
		return attainedDamage;
	}

	void Exit(){
		playerController.IsRunning = true;
		gameController.StartAllCoroutines();
		// Refills life, so damage taken during the tutorial is not carried into play.
		playerController.setPlayerLife(playerController.getPlayerInitialLife());
		GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = false;
		gameUI.SetActive(true);
		// The game is paused when the countdown is spawned, and nothing in this class resumes it.
		gameController.PauseGame();
		sequenceManager.MoveForward();
		Instantiate(countdown);
		Destroy(gameObject);
	}
}	
