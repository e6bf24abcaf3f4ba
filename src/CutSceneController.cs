/*
 * Shared base for the cutscene managers. It holds the dialogue lines, the UI targets, speaker
 * portraits and a tap counter that starts at 1. IncreaseTaps counts a tap only after a 1.5-second
 * cooldown. UpdateDialog and CheckButton, called from the subclasses' Update, show the matching
 * line and portrait and hide the buttons during the cooldown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CutSceneController : MonoBehaviour {
	protected GameObject [] buttons;
	protected Text [] textDialogs;
	protected Image [] imageDialogs;
	public string [] conversation;

	protected Dictionary <string,Sprite> characterSprites = new Dictionary<string, Sprite>();
	protected float endTapIntervalTime;
	protected int taps = 1;
	protected float tapInterval = 1.5f; // cutscene tap speed
	protected bool canTap = true;
	/// <summary>
	/// Set when a timed exit starts, so it starts once while the last tap stays counted.
	/// </summary>
	protected bool isExiting;

	public void UpdateDialog(){
		if(taps > 0 && taps < conversation.Length + 1){
			int currentTaps = taps - 1;

			foreach(Text textDialog in textDialogs){
				textDialog.text = conversation[currentTaps];

			}
			foreach(KeyValuePair <string, Sprite> characters in characterSprites)
			{
				// The portrait is chosen by the speaker key appearing in the line. If several keys
				// match, each is applied in turn and the last one visited stays.
				if(conversation[currentTaps].Contains(characters.Key))
				{
					foreach(Image imageDialog in imageDialogs){
						imageDialog.sprite = characters.Value;

					}
				}
				
			}
		}
	}
	public void CheckButton(){
		if (Time.unscaledTime < endTapIntervalTime || !canTap){
			
			foreach(GameObject button in buttons){
				button.SetActive(false);
			}
		}else{
			
			foreach(GameObject button in buttons){
				button.SetActive(true);
			}
		}
		
	}
	public void IncreaseTaps(){
		// Runs on unscaled time, so taps still count while the time scale is zero. After a counted
		// tap, the next one is accepted only once 1.5 seconds have passed.
		if (Time.unscaledTime > endTapIntervalTime && canTap){
			taps++;
			endTapIntervalTime = Time.unscaledTime + tapInterval;
		}
	}

}
