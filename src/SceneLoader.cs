using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene when the UI Element is tapped. A button that starts a run first stores its game
/// mode, world and level; a disabled loader (a locked level) ignores the tap.
/// </summary>
public class SceneLoader : MonoBehaviour, IPointerDownHandler {

	public string scene;
	public bool startsRun;
	public int gameMode;
	public int world;
	public int level;



	public void OnPointerDown(PointerEventData data) {
		if (startsRun) {
			DataManager.SetInt ("GameMode", gameMode);
			DataManager.SetInt ("World", world);
			DataManager.SetInt ("Level", level);
		}
		// PauseGame leaves the time scale at 0, and it carries across scenes.
		Time.timeScale = 1;
		SceneManager.LoadScene (scene);
	}
}
