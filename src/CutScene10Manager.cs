/*
 * Runs a three-line dialog. Awake mutes the world audio, stops the game coroutines, halts the
 * player and fills the inherited dialog fields, while Update drives the inherited UpdateDialog and
 * CheckButton. Once the taps pass the line count, it restores running, the coroutines and the
 * audio, advances the sequence, spawns the countdown and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutScene10Manager : CutSceneController {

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
	PlayerController playerController;
	GameController gameController;
	SequenceManager sequenceManager;
	#endregion 

	#region Conversation
	string[] conversationTemporary = { 
		"Aegon: Huh? Where is Ailow?",		
		"Aegon: Hmmm, maybe the little critter just took a rest.",
		"Aegon: His wounds have not yet fully healed. I hope he will get better soon.",
	};
	#endregion 

	void Awake () {
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		sequenceManager = GameObject.FindWithTag("GameController").GetComponent<SequenceManager>();
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = true;
		Inititalize();
		gameController.StopAllCoroutines();
		playerController.IsRunning = false;
	}

	/// <summary>
	/// Reads playerController for the position below, so Awake must look it up before calling this
	/// method.
	/// </summary>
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
		// With three lines, this fires once taps reaches 4; the destroy applies at the end of that
		// frame, so the block runs once.
		if(taps > conversation.Length){
			 playerController.IsRunning = true;
			 gameController.StartAllCoroutines();
			 GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = false;
			 
			 // The game is left paused when the countdown is spawned, and nothing in this class
			 // resumes it.
			 gameController.PauseGame();
			 sequenceManager.MoveForward();
			 Instantiate(countdown);
			 Destroy(gameObject);
		}
		
		UpdateDialog();
		CheckButton();
	}
}
