/*
 * Shows a dialog with the game fully stopped: Awake pauses the game, hides the game UI, disables
 * the player and cleans the world. Each frame, the tap count goes to the animator and the
 * inherited dialog and button updates run. When the taps exceed the line count, an exit coroutine
 * waits in real time. It then re-enables the player, queues the continuation prefab in the
 * sequence manager, moves the sequence forward and destroys the cut scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CutScene11Manager : CutSceneController {

	#region Prefabs
	public GameObject continuation;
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
		"Aegon: whaa..whaaa...what?",					
		"Aegon: What is going one?",		
		"Ailow: Hey Aegon.",			
		"Ailow: I am sorry I just disappeared last time.",				
		"Ailow: I needed to get away from you.",	
		"Ailow: The monster inside me was clawing itself out.",
		"Aegon: Monster.... Are you that dragon?",				
		"Ailow: Unfortunately, I am.",			
		"Ailow: I did not know that my alter ego was a warlord.",		
		"Ailow: Maybe that is why I can move from one world to another.",		
		"Aegon: No...what have I done.",					
		"Aegon: I did not know. I did not know. I am sorry Ailow.",		
		"Ailow: Hey, its okay atleast I am free from this curse.",		
		"Ailow: Now, please go home. I now know that I can open portals.",	
		"Ailow: Go home Aegon. Thank you for saving me and curing me from this curse.",	
		"Ailow: Goodb....",					
		"Aegon: No!!!!!",					
		"Aegon: What have I done.",					
	};
	#endregion 

	void Awake () {
		animator = GetComponent<Animator>();
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		sequenceManager = GameObject.FindWithTag("GameController").GetComponent<SequenceManager>();
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		gameUI = GameObject.FindWithTag("GameUI");
		GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = true;
		// Must come after the player lookup, because Inititalize reads the player's position.
		Inititalize();

		gameController.PauseGame();
		gameUI.SetActive(false);
		playerController.IsRunning = false;
		playerController.gameObject.SetActive(false);
		gameController.CleanWorld();
	}
	void Inititalize(){
		buttons = new GameObject[]{upButton, downButton};
		textDialogs = new Text[]{upText, downText};
		imageDialogs = new Image[]{upImage, downImage};
		characterSprites.Add("Aegon:", aegonSprite);
		characterSprites.Add("Ailow:", ailowSprite);
		conversation = conversationTemporary;
		transform.position = new Vector3(0, 0, playerController.gameObject.gameObject.transform.position.z);
	}

	void Update () {
		animator.SetInteger("taps", taps);
		// With 18 lines, the exit starts when taps reaches 19.
		if(taps > conversation.Length && !isExiting){
			// This condition stays true every frame until the destroy takes effect, so isExiting
			// keeps Exit from starting more than once.
			isExiting = true;
			StartCoroutine( Exit( 1.8f ));
		}
		
		UpdateDialog();
		CheckButton();
	}

	public IEnumerator Exit( float delay )
	{
		// Time.unscaledTime ignores Time.timeScale, so the 1.8 second wait counts real time; yield
		// return 0 resumes the loop once per frame.
		var endTime = Time.unscaledTime + delay;
		while ( Time.unscaledTime < endTime ) {
			yield return 0;
		}
		// The player was deactivated in Awake, so it is re-enabled before running resumes.
		playerController.gameObject.SetActive(true);
		playerController.IsRunning = true;
		sequenceManager.AddSequence(continuation);
		sequenceManager.MoveForward();
		Destroy(gameObject);
	}
}
