using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// This controls the mute/unmute state of an UI Element
/// in the options panel in a menu scene
/// </summary>
public class MuteAudio : MonoBehaviour, IPointerDownHandler {

	public Text text;
	public Image[] image;


	void Awake() {
		DataManager.LoadValues ();
	}

	/// <summary>
	/// Applies the stored Mute every frame. image needs two entries: [0] shown when muted, [1]
	/// otherwise.
	/// </summary>
	void Update () {
		if(DataManager.GetCurrentInt ("Mute", 0) == 1){  
			MuteAllAudio ();
			image [0].enabled = true;
			image [1].enabled = false;
			
		}else{
			UnMuteAllAudio ();
			image [0].enabled = false;
			image [1].enabled = true;
		}
	}
		
	public void OnPointerDown(PointerEventData data) {
		GetComponent<AudioSource> ().Play ();
		
		// The toggle decides from the listener volume, not the stored flag. The next Update
		// applies it.
		if (AudioListener.volume > 0.0f) {  
			DataManager.SetInt ("Mute", 1);
		} else {
			DataManager.SetInt ("Mute", 0);
		}
	}

	void MuteAllAudio() {
		AudioListener.volume = 0.0f; 
	}

	void UnMuteAllAudio() {
		// Unmuting always sets 0.5, not any earlier volume.
		AudioListener.volume = 0.5f;
	}
}
