/*
 * Puts its object on one of a row of lane objects and keeps that lane's index. On enable it picks
 * a random or fixed lane and moves there. moveUp and moveDown step the index and return the target
 * lane's x, so a caller can slide the object itself. setPosition places x at the lane's x plus
 * heightPad, y at the lane index plus yPad, and z relative to the player or unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LaneController : MonoBehaviour
{
	public GameObject[] lanes;
	public int lane;
	public float heightPad;
	public float yPad;
	public float zPosition;
    public bool hasRandomLane = true;
    public bool isMovableOnAwake = true;
    public bool isPlayerDependent;
    public bool willReset;

	/// <summary>
	/// The random pickers and the clamped steps keep this within 0..lanes.Length-1, but
	/// setCurrentLane stores any value unchecked.
	/// </summary>
	int currentLane;
	GameObject player;
	
	void Awake()
	{
		player = GameObject.FindWithTag("Player");
	}

    void OnDisable()
    {
        // Restores the default flags so the next enable picks a random lane and positions relative
        // to the player.
        if(willReset)
        {
            hasRandomLane = true;
            isMovableOnAwake = true;
            isPlayerDependent = true;
        }
    }

	void OnEnable()
	{
        if (isMovableOnAwake)
        {
            if (hasRandomLane)
            {
                setCurrentLane(RandomLaneIndex());
            }
            else
            {
                setCurrentLane(lane);
            }

            setPosition();
        }
	}

	public float moveUp()
	{
		// Moving up lowers the index, and it stops at the ends: with 3 lanes, moving up from 0
		// stays at 0 and moving down from 2 stays at 2.
		currentLane = Mathf.Clamp(currentLane-1,0,lanes.Length-1);

		return lanes[currentLane].transform.position.x;
	}

	public float moveDown()
	{
		currentLane = Mathf.Clamp(currentLane+1,0,lanes.Length-1);

		return lanes[currentLane].transform.position.x;
	}
	
    public float RandomLane()
    {
        currentLane = Random.Range(0,lanes.Length);
        
        return lanes[currentLane].transform.position.x;
    }

    public int RandomLaneIndex()
    {
        currentLane = Random.Range(0,lanes.Length);

        return currentLane;
    }

    public int getCurrentLane()
	{
		return currentLane;
	}

    public void setCurrentLane(int lane)
    {
        currentLane = lane;
    }
	
	public void setPosition()
	{
		// Looks the player up on demand in case setPosition runs before this component's Awake.
		if (player == null)
		{
			Awake();
		}

        float tempZ;

        if (isPlayerDependent)
        {
            tempZ = player.transform.position.z + zPosition;
        }
        else
        {
            tempZ = this.transform.position.z;
        }

		transform.position = new Vector3(getLane(getCurrentLane()).transform.position.x + heightPad,getCurrentLane() + yPad,tempZ);
	}
	
	public GameObject getLane(int index)
	{
		return lanes[index];
	}
}
