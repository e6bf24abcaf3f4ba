/*
 * Plays a narration-only ending with one button, one text field and no portraits. Awake attaches
 * it to the main camera, mutes the world and pauses the game. Update feeds the tap count to the
 * animator and refreshes the dialog. After the last line, an exit coroutine waits 3.1 seconds of
 * real time, then unmutes the world, resumes the game, advances the sequence and destroys the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CutScene12Manager : CutSceneController {

	#region Buttons
	public GameObject button;
	#endregion
	
	#region Texts
	public Text text;
	#endregion 

	#region Controllers
	Animator animator;
	GameController gameController;
	SequenceManager sequenceManager;
	#endregion 

	#region Conversation
	string[] conversationTemporary = { 
		"Aegon successfully returns to Earth.",					
		"Two years had already passed since he disappeared. The progression of time on his dimension and Moonset are different.",				
		"Time passes slower on Moonset. He was shocked realizing the time progression difference.",	
		"He learned that his father discovered Zio Labs' plans and continued Aegon's work on Ravec.",
		"Aegon joined his father and freed Ravec from the terrorist that ravaged upon it on the past few years.",	
		"Obra was very instrumental in defeating the terrorist. Aegon overwhelmed their soldiers with his guantlet's power.",		
		"The father and son started their own techno company and they took down Zio Labs.",			
		"Aegon named the company Ailow Inc., after his late friend.",		
		"Ailow is now the biggest techno company in the world and are helping every country who needs them.",		
		"Thank you for playing Elemental Dash. Hoorah, you have finished the adventure mode.",				
	};
	#endregion 


	void Awake () {
		// Parenting to the main camera makes the scene move with the view.
		transform.parent = Camera.main.transform;
		Inititalize();
		animator = GetComponent<Animator>();
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		sequenceManager = GameObject.FindWithTag("GameController").GetComponent<SequenceManager>();
		GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = true;
		gameController.PauseGame();
	}

	void Inititalize(){
		buttons = new GameObject[]{button,};
		textDialogs = new Text[]{text};
		// Left empty, and no characterSprites entries are added, because this scene has no
		// portrait images.
		imageDialogs = new Image[]{};
		conversation = conversationTemporary;
	}

	void Update () {
		animator.SetInteger("taps", taps);
		// Ten lines means the exit starts at taps 11; over the 3.1 second wait this stays true
		// every frame, and isExiting limits it to a single coroutine.
		if(taps > conversation.Length && !isExiting){
			isExiting = true;
			StartCoroutine( Exit( 3.1f ));
		}
		
		UpdateDialog();
	}

	public IEnumerator Exit( float delay )
	{
		// Measured with unscaledTime, so Time.timeScale does not stretch the delay.
		var endTime = Time.unscaledTime + delay;
		while ( Time.unscaledTime < endTime ) {
			yield return 0;
		}
		GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = false;
		gameController.ResumeGame();
		sequenceManager.MoveForward();
		Destroy(gameObject);
	}

}
