/*
 * Plays a twenty-line narrated cutscene in a single text box, then hands play back to the game.
 * Awake mutes the world audio, stops the game controller's coroutines and stops the player
 * running. Each tap that the base class counts moves the dialogue on a line and is passed to the
 * animator. When the count passes the last line, Exit waits 1.8 real seconds. It then restores
 * running, coroutines and audio, pauses the game, advances the sequence, spawns the countdown and
 * destroys the cutscene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CutScene6Manager : CutSceneController {
	public GameObject countdown;
	public GameObject button;
	public Text text;
	private Animator animator;
	private PlayerController playerController;
	private SequenceManager sequenceManager;
	private GameController gameController;
	/// <summary>
	/// Inititalize copies this into the base class's conversation. Taps count from 1, so the first
	/// line shows while taps is still at its starting value of 1.
	/// </summary>
	private string [] conversationTemporary = {
		"This is Drayi. It was once a wasteland, a city enveloped by darkness.",
		"However, it outstandingly evolved within the span of 5 years.",
		"Its evolution was primarily triggerd by Zio Laboratories. A company that specializes in technological products.",
		"Zio Labs manufactured various appliances and techno products that Drayi needed to survive.",
		"Their products saved the city from the darkness that enveloped it.",
		"This city's current state is a blissful sight for Aezicci. He is Zio Labs' Chief Scientist and a native of Drayi.",
		"He wanted to save Drayi and convinced his superiors that producing products for Drayi would be a great decision.",
		"And it was, 20% of Zio Labs profit in the span of 5 years was due to Drayi.",
		"Looking towards the future, Zio Labs started manufacturing techno gadgets used for self defense.",
		"They gave Aezicci numerous projects related to self defense which made him very busy.",
		"Aezicci had a lot of workload, however, he made sure that his son would always feel his presence.",
		"The scientist taught his son everything he knows and he was wowed when he realized that his son was enjoying the lectures.",
		"Due to his sons' intelligence, Aezicci wanted his son to work for Zio Labs. But, his son wanted to be like his dad.",
		"He wants to be a hero, he wants to save a city on his own.",
		"He moved to Ravec, a country terrorized with wars, before entering college.",
		"He wants to save Ravec with his own invention.",
		"Aezicci was saddened by his sons's decision. He focused all his attention to his work.",
		"Zio Labs started a new project headed by Aezicci. The project was called the Obra project.",
		"Aezicci contacted his son and told him: Aegon always be careful. Always remember what I have taught you.",
		"Come by after 3 years. My new project would be finish by then. Until that time, take care and goodluck son."
	};

	void Awake () {
		animator = GetComponent<Animator>();
    	gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
    	sequenceManager = GameObject.FindWithTag("GameController").GetComponent<SequenceManager>();
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
    	GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = true;
    	
    	// Inititalize reads playerController, so it has to run after the lookups above.
    	Inititalize();
    	gameController.StopAllCoroutines();
    	playerController.IsRunning = false;
	}
	void Inititalize (){
		// One button, one text box and no portrait images. Update here does not call CheckButton,
		// so the tap cooldown never hides this button.
		buttons = new GameObject[] {button};
		textDialogs = new Text[] {text};
		imageDialogs = new Image[0];

		conversation = conversationTemporary;

		// Centres the cutscene on x and y while keeping it at the player's depth.
		transform.position =  new Vector3(0, 0, playerController.gameObject.gameObject.transform.position.z);
	}

	void Update () {
		// The animator gets the raw tap count, so its states can follow the dialogue line by line.
		animator.SetInteger("taps", taps);

		// With twenty lines, the exit starts on the tap that makes the count 21. UpdateDialog
		// ignores counts past the last line, so line twenty stays on screen during the delay.
		if(taps > conversation.Length && !isExiting){
			isExiting = true;
			StartCoroutine(Exit(1.8f));
		}
		UpdateDialog();
	}


	public IEnumerator Exit(float delay){
		// Counts unscaled time, which keeps running when Time.timeScale is zero; WaitForSeconds
		// would stall in that case.
		float endTime = Time.unscaledTime + delay;
		while(Time.unscaledTime < endTime){
			yield return 0;
		}
		playerController.IsRunning = true;

		gameController.StartAllCoroutines();
    	GameObject.FindWithTag("World").GetComponent<AudioSource>().mute = false;
    	// The game is left paused here, and the countdown spawned below is created right after.
    	gameController.PauseGame();
    	sequenceManager.MoveForward();
    	Instantiate(countdown);
    	Destroy(gameObject);
	}

}
