/*
 * Moves an object between lanes on its own, on top of a LaneController on the same object. While
 * activated, a coroutine picks a direction after each random wait, advances the lane index through
 * LaneController, and sets a target x with min and max bounds. FixedUpdate then slides x by
 * movementRate per step, clamped to those bounds, until it lands on the target. With isIntelligent
 * set, the choice leans toward the player's lane. Activate and Deactivate run on enable and
 * disable and ignore repeated calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bounds in seconds for the random wait between moves.
/// </summary>
[System.Serializable]
public class LaneMovementSpeed
{
    public float minSpeed;
    public float maxSpeed;
}

public class LaneMovementController : MonoBehaviour
{
	public LaneMovementSpeed movementSpeed;
    public bool isIntelligent;
	public float yPad;
	public float heightPad;

	float zPosition;

	float max;
	float min;
	float xPosition;
	float movementRate;
	float movementDirection;
	float direction;
	/// <summary>
	/// True from the moment a target is chosen until x reaches it. It gates both the sliding and
	/// the choice of the next move.
	/// </summary>
	bool hasMoved = false;
	
	LaneController laneController;
	PlayerController playerController;
	GameObject playerObject;
    bool isActivated = false;
    int movement;
	
	void Awake()
	{
		laneController = GetComponent<LaneController>();
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		playerObject = GameObject.FindWithTag("Player");
	}

    void OnEnable()
    {
		zPosition = this.transform.position.z;
        Activate();
    }

    void OnDisable()
    {
        Deactivate();
    }
	
	void FixedUpdate()
	{
        if (isActivated)
        {
            Movement();
        }
	}

    
    public void Movement()
	{
		if(hasMoved)
		{
			// Clamping to min and max makes x land exactly on the target, which the equality test
			// below needs to end the move.
			transform.position = new Vector3(Mathf.Clamp(transform.position.x + (direction * movementRate),min,max),laneController.getCurrentLane() + yPad,transform.position.z);
		}
		
		if(transform.position.x == xPosition)
		{
			hasMoved = false;
		}
	}
    
    /**********************************************   Alpha Test Purpose   **********************************************/

    public IEnumerator AbnormalMovement()
    {
        // The first wait is one second longer than the usual one, e.g. 2 to 3 seconds for bounds
        // of 1 and 2.
        yield return new WaitForSeconds(Random.Range(movementSpeed.minSpeed,movementSpeed.maxSpeed)+1);
        while (true)
        {
            if (!hasMoved)
            {  
                // Code 1 bounds x between the current lane and the lane above and adds
                // movementRate; code 2 mirrors this. Code 3 from the intelligent picker changes no
                // target, so the object stays put. At an edge lane the clamped step returns the
                // current x, min equals max, and nothing moves.
                movementDirection = getMovementDirection();
				if(movementDirection==1)
				{
					min = laneController.getLane(laneController.getCurrentLane()).transform.position.x + heightPad;
					xPosition = laneController.moveUp() + heightPad;
					max = xPosition;
					direction = 1;
				}
				if(movementDirection==2)
				{
					max = laneController.getLane(laneController.getCurrentLane()).transform.position.x + heightPad;
					xPosition = laneController.moveDown() + heightPad;
					min = xPosition;
					direction = -1;
				}
			    laneController.setCurrentLane(laneController.getCurrentLane());
				hasMoved = true;
				yield return new WaitForSeconds(Random.Range(movementSpeed.minSpeed,movementSpeed.maxSpeed));
            } 
			else
			{
				// While a move is still under way, checks again every 0.3 seconds.
				yield return new WaitForSeconds(.3f);
			}
        }
    }
    /**********************************************   Alpha Test Purpose   **********************************************/

    #region PUBLIC_FUNCTIONS

    public void Activate()
    {
        if(!isActivated)
        {
            isActivated = true;
            // Starts from a fresh random lane and snaps there before the movement coroutine
            // begins.
            laneController.setCurrentLane(laneController.RandomLaneIndex());
            laneController.setPosition();
            StartCoroutine(AbnormalMovement());
        }
    }

    public void Deactivate()
    {
        if(isActivated)
        {
            isActivated = false;

            // Stops AbnormalMovement and drops a move in progress, so a reuse starts from its
            // new lane.
            StopAllCoroutines();
            hasMoved = false;
        }  
    }

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so Random.Range(1,3) yields 1 or 2 and
    /// Random.Range(1,4) yields 1, 2 or 3.
    /// </summary>
    public int getMovementDirection()
    {
        if(isIntelligent)
        {
            // A smaller player index means the player is up, so code 1 (moveUp) brings this object
            // toward the player's lane.
            if (playerController.getCurrentLane()<laneController.getCurrentLane())
            {
                movement = 1;
            }
            else if(playerController.getCurrentLane()>laneController.getCurrentLane())
            {
                movement = 2;
            }
            else
            {
                movement = Random.Range(1,4);
            }
        }
        else
        {
            movement = Random.Range(1,3);
        }

        return movement;
    }

    #endregion

    #region PUBLIC_GETTERS

	public bool HasMoved()
	{
		return hasMoved;
	}

	public int getCurrentLane()
	{
		return laneController.getCurrentLane();
	}
    
    #endregion

    #region PUBLIC_SETTERS

    /// <summary>
    /// Distance x moves per FixedUpdate step. It starts at zero, so nothing slides until a caller
    /// sets it.
    /// </summary>
    public void setMovementRate(float rate)
    {
        movementRate = rate;
    }

    public void setYPad(float pad)
    {
        yPad = pad;
    }

    public void setHeightPad(float pad)
    {
        heightPad = pad;
    }
    
    #endregion

    public bool IsActivated()
    {
        return isActivated;
    }
}
