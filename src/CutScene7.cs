/*
 * Plays a seventeen-line narrated cutscene in one text box and then returns control to the game.
 * Awake mutes the world audio, stops the game controller's coroutines and halts the player, and
 * the base class's tap counter steps through the lines. Once the count passes the last line, Exit
 * waits two unscaled seconds before undoing those steps. It then pauses the game, advances the
 * sequence, spawns the countdown and removes itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CutScene7 : CutSceneController {
	public GameObject countdown;
	public GameObject button;
	public Text text;
	private Animator animator;
	private PlayerController playerController;
	private GameController gameController;
	private SequenceManager sequenceManager;
	/// <summary>
	/// Seventeen lines, so the exit starts on the tap that brings the count to 18.
	/// </summary>
	private string [] conversationTemporary = {
		"After spending 3 years in Ravec, Aegon was being called the hero of the people.",
		"Aegon surpressed the terrorist that has been reigning havoc on Ravec.",
		"He supplied the country with essential weapons and gadgets that helped the country's army and citizen.",
		"Aegon took a rest from his work recognizing that there are fewer terrorist attacks on Ravec.",
		"He went back to Drayi to congratulate his father's work on Obra.",
		"After 3 long years, Aezicci finally made a prototype of Obra.",
		"Obra was a guantlet that enables its wearer to control three elements which are Fire, Water, and, Earth.",
		"It was powered with plutonium, and, can also be powered with kinetic energy as a back-up source of power.",
		"Aegon decided to surprise his dad about his home coming. He went straight to Zio Labs, however, he could not find his father.",
		"While on Zio Labs, Aegon overheard a conversation between Zio Labs' owner and the head of the terrorist group attacking Ravec.",
		"Aegon discovered that Zio Labs plans to sell Obra to different terrorist around the world.",
		"Aegon was shocked. He rushed to the Obra prototype and decided to steal it.",
		"He was quicly cornered by Zio Labs' security.",
		"Outnumbered, Aegon used Obra to even out the odds.",
		"However, the guantlet was still a prototype and Aegon did not knew how to use it properly.",
		"An explosion occured that destroyed valuable research information about Obra.",
		"After the explosion, there was no trail on Aegon's whereabouts nor the Obra's."
	};

	void Awake () {
		animator = GetComponent<Animator>();
    	gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
    	sequenceManager = GameObject.FindWithTag("GameController").GetComponent<SequenceManager>();
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
    	GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = true;
    	
    	// Inititalize reads the player's position, so the lookups above must come first.
    	Inititalize();
    	gameController.StopAllCoroutines();
    	playerController.IsRunning = false;
	}
	void Inititalize (){
		buttons = new GameObject[] {button};
		// Only one button and text box and no images; UpdateDialog's portrait loop therefore has
		// nothing to set.
		textDialogs = new Text[] {text};
		imageDialogs = new Image[0];

		conversation = conversationTemporary;

		// The cutscene sits at x and y zero, at the player's z.
		transform.position =  new Vector3(0, 0, playerController.gameObject.gameObject.transform.position.z);
	}

	void Update () {
		animator.SetInteger("taps", taps);

		// isExiting stops later frames, and any extra taps, from starting a second Exit while the
		// delay runs.
		if(taps > conversation.Length && !isExiting){
			isExiting = true;
			StartCoroutine(Exit(2f));
		}
		UpdateDialog();
	}


	public IEnumerator Exit(float delay){

		// Unscaled time keeps this wait moving even when the time scale is zero.
		float endTime = Time.unscaledTime + delay;
		while(Time.unscaledTime < endTime){
			yield return 0;
		}
		
		playerController.IsRunning = true;

		gameController.StartAllCoroutines();
    	GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = false;
    	// The order below matters: pause, advance the sequence, then spawn the countdown before
    	// this object is destroyed.
    	gameController.PauseGame();
    	sequenceManager.MoveForward();
    	Instantiate(countdown);
    	Destroy(gameObject);

	}
}
