using UnityEngine;

/// <summary>
/// Controls which control layout is enabled
/// </summary>
public class ControlLayoutController : MonoBehaviour {

	public GameObject[] layouts;

	private int enabledLayout;



	/// <summary>
	/// All layouts are switched off, then the saved one is switched on. "EnabledLayout" must index
	/// into layouts.
	/// </summary>
	void Awake () {
		for (int i = 0; i < layouts.Length; i++) {
			layouts [i].SetActive (false);
		}

		enabledLayout = DataManager.GetInt ("EnabledLayout", 0);
		layouts [enabledLayout].SetActive (true);
	}

}
