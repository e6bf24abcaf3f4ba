using UnityEngine;

/// <summary>
/// This controls the property "willExit" of the UI element
/// and its childs with an Animator attached
/// Having this set to true will play the exit transition animation
/// </summary>
public class CanvasTransition: MonoBehaviour {

	public GameObject[] childs;
	public bool willExit;



	/// <summary>
	/// While willExit is true, every child Animator is set each frame. Nothing here resets it, and
	/// children without an Animator are skipped.
	/// </summary>
	void Update(){
		if (willExit == true) {
			for (int i = 0; i < childs.Length; i++) {
				Animator childAnimator = (Animator) childs [i].GetComponent<Animator> ();

				if (childAnimator != null) {
					childAnimator.SetBool ("willExit", true);
				}
			}
		}
	}

}
