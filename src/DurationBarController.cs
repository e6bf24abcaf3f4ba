/*
 * Shows the player's perk time as a draining bar and counts that time down. When PerkDuration
 * turns positive, it records the starting length and the end time. Every frame after that, it
 * writes the remaining time back into PerkDuration and sets the fill to the remaining fraction,
 * and it hides all three images once the time reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class DurationBarController : MonoBehaviour {

	public Image content;
	public Image BG;

	private float initialDuration;
	private float duration;
	private float endTime;
	private PlayerController playerController;
	private bool isActivated;

	// Use this for initialization
	void Start () {
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();

	}
	
	// Update is called once per frame
	void Update () {
		if(playerController.PerkDuration > 0){
			if(!isActivated){
				Activate();
			}
		}else{
			isActivated = false;
			ChangeState();
		}

		if(isActivated){
			// While the bar runs, any value written to PerkDuration is replaced here by the
			// remaining time.
			playerController.PerkDuration = Mathf.Clamp(endTime - Time.timeSinceLevelLoad, 0, endTime);
			// Example: a 5-second perk starting at 10 ends at 15; at 12, PerkDuration becomes 3
			// and the fill 0.6. Activate runs only for a positive duration, so the division never
			// uses zero.
			duration = Mathf.Clamp((endTime - Time.timeSinceLevelLoad)/initialDuration, 0, 1);
			content.fillAmount = duration;
		}
		
	}

	public void Activate(){
		isActivated = true;
		initialDuration = playerController.PerkDuration;
		endTime = Time.timeSinceLevelLoad + initialDuration;
		ChangeState();
	}

	void ChangeState(){
		GetComponent<Image>().enabled = isActivated;
		content.enabled = isActivated;
		BG.enabled = isActivated;
	}
}
