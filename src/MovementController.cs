/*
 * Sends one lane move in a fixed direction to the player's PlayerMovementController, either on a
 * press of inputKey or on a pointer press on this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MovementController : MonoBehaviour,IPointerDownHandler
{
    public string inputKey;
    public int direction;

    PlayerMovementController playerMovementController;
    
    void Start()
    {
        playerMovementController = GameObject.FindWithTag("Player").GetComponent<PlayerMovementController>();
    }
	
	void Update()
	{
		// GetKeyDown is true only on the frame the key goes down, so holding the key moves once.
		if (Input.GetKeyDown(inputKey))
		{
			playerMovementController.MovePlayer(direction);
		}
	}

    public void OnPointerDown(PointerEventData data)
    {
        playerMovementController.MovePlayer(direction);
    }
}
