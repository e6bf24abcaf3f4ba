/*
 * The power-up tutorial. Attached to the camera, it halts the player and hides the UI. At dialog
 * step 8 it lets the player run and holds the taps until a power-up is active, and at step 9 it
 * pauses again after two seconds. Exit restores running, coroutines, audio and UI, advances the
 * sequence and spawns a countdown with the game paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutScene4Manager : CutSceneController {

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
		"Ailow: Hey there again.",					
		"Aegon: Oh, we meet again.",				
		"Ailow: I forgot to tell you about Power-Ups.",				
		"Aegon: What are those?",				
		"Ailow: Power-Ups are runes that will randomly spawn during a run.",				
		"Ailow: Each power-up has a unique effect.",				
		"Aegon: Oh, they might really help me in my journey",				
		"Ailow: Yeah, they will! Please select a power-up.",				
		"Ailow: This bar is the duration bar. It indicates the duration of your power-up.",				
		"Ailow: That's all enjoy your power-up. Till we meet again.",			
		"Aegon: Yeah, thank you!!",			
	};
	#endregion 

	#region Initialization
	void Awake () {
		transform.parent = Camera.main.transform;
		Inititalize();
		animator = GetComponent<Animator>();
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		sequenceManager = GameObject.FindWithTag("GameController").GetComponent<SequenceManager>();
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		gameUI = GameObject.FindWithTag("GameUI");
		gameController.StopAllCoroutines();
		// The game is resumed while IsRunning is set false below; the player runs only from tap 8,
		// in PlayerRunManager.
		gameController.ResumeGame();
		
		GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = true;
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
		animator.SetInteger("taps", taps);
		// HasPowerup runs before the exit and run checks, so when it bumps taps to 9,
		// PlayerRunManager sees 9 in the same frame.
		animator.SetBool("hasPowerup", HasPowerup());
		// With eleven lines, Exit runs when taps reaches 12.
		if(taps > conversation.Length){
			Exit();
		}
		UpdateDialog();
		CheckButton();
		PlayerRunManager();
	}

	public bool HasPowerup(){
		bool has = true;
		if(taps == 8 ){
				canTap = true;
			// A PerkDuration of zero keeps taps at 8 and blocks tapping. Any other value pushes
			// taps to 9, so picking a perk during the run advances the dialog without a tap.
			if (playerController.PerkDuration == 0){
				has = false;
				canTap = false;
			}
			else{
				taps += 1;
			}
		}
		return has;
	}

	public void PlayerRunManager(){
		if(taps == 8){
			playerController.IsRunning = true;
		}
		if(taps == 9){
			// Schedules this class's PauseGame by name two seconds later; it stops the player and
			// pauses the game in the middle of the dialog.
			Invoke("PauseGame", 2);
		}
	}

	public void Exit(){
		playerController.IsRunning = true;
		gameController.StartAllCoroutines();
		
		GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = false;
		gameUI.SetActive(true);
		gameController.PauseGame();
		sequenceManager.MoveForward();
		Instantiate(countdown);
		Destroy(gameObject);
	}

	public void PauseGame(){
		playerController.IsRunning = false;
		gameController.PauseGame();
	}

}	
