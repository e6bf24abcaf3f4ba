/*
 * Moves the player between lanes. MovePlayer, called with 1 or -1, asks LaneController to change
 * lane, records the target x and copies the new lane into PlayerController. FixedUpdate then sets
 * the height from the lane and moves x 40% of the remaining gap toward the target each step until
 * the two x values print the same.
 */
using UnityEngine;

public class PlayerMovementController : MonoBehaviour {

    private PlayerController playerController;
    private LaneController laneController;

    private float max;
    private float min;
    private float yPad = 0.5f;
    private float movementRate = 0.06f;

    private float xPosition;
    private float direction;
    private bool hasMoved;

    
    // Use this for initialization
    void Awake () {
        laneController = GetComponent<LaneController>();
        playerController = GetComponent<PlayerController>();
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        if (hasMoved) {
            // The current lane number plus yPad is used as the height. Example: lane 2 gives y =
            // 2.5.
            transform.position = new Vector3(transform.position.x, laneController.getCurrentLane() + yPad, transform.position.z);
            Vector3 targetPosition = new Vector3(xPosition, transform.position.y, transform.position.z);
            // Example: from x = 0 toward 3 the steps go 1.2, 1.92, 2.352, each closing 40% of the
            // remaining gap.
            transform.position = Vector3.Lerp(transform.position, targetPosition, 0.4f);

            Vector3 currentPosition = transform.position;
            // The move ends when the current and target x have the same string form.
            if (currentPosition.x.ToString() == xPosition.ToString())
            {
                hasMoved = false;
            }
        }
	}

    public void MovePlayer(int buttonDirection)
    {
        // Input is ignored while the player is not running, for example after death.
        if (playerController.IsRunning)
        {
            if (buttonDirection == 1)
            {
                // Before moving up, the old lane's x and the target x are recorded as the lower
                // and upper ends of the move.
                min = laneController.getLane(laneController.getCurrentLane()).transform.position.x;
                xPosition = laneController.moveUp();
                max = xPosition;
                direction = 1;
            }

            if (buttonDirection == -1)
            {
                max = laneController.getLane(laneController.getCurrentLane()).transform.position.x;
                xPosition = laneController.moveDown();
                min = xPosition;
                direction = -1;
            }

            // Keeps PlayerController's lane in step, which portals read to decide whether the
            // player entered them.
            GetComponent<PlayerController>().setCurrentLane(laneController.getCurrentLane());
            hasMoved = true;
        }
    }
}
