/*
 * Lets the player pick the element given by type, by pressing inputKey or by touching this
 * control. In game mode 0, a control that is inactive or whose world lies beyond the stored world
 * is dimmed to half alpha and disabled, which stops Update's key check. A pick resets the
 * multiplier if no enemy was hit since the previous pick, then clears HasConnected for the new
 * pick.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ElementController : MonoBehaviour,IPointerDownHandler {
	public string inputKey;
	public bool isActive;
	public int world;
	public int type; // 0 = fire, 1 = water, 2 = earth
	public Image elementImage;




	private PlayerController playerController;
	private GameController gameController;

	// Use this for initialization
	void Start () {
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		// GetCurrentInt reads memory only, so this depends on values loaded earlier.
		if(DataManager.GetCurrentInt("GameMode",0) == 0){
			if(!isActive || DataManager.GetCurrentInt("World",0) < world){
				gameObject.GetComponent<Image>().color = new Color(1f,1f,1f,0.5f);
				elementImage.color = new Color(1f,1f,1f,0.5f);
				this.enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(inputKey)){
			playerController.setCurrentElement(type);
			
			if(playerController.HasConnected == false){
				gameController.ResetMultiplier();
			}
			playerController.HasConnected = false;
		}
		
	}
	public void OnPointerDown (PointerEventData data){
			playerController.setCurrentElement(type);
			if(playerController.HasConnected == false){
				gameController.ResetMultiplier();
			}
			playerController.HasConnected = false;
	}
}
