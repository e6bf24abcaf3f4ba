/*
 * Drives a lane obstacle. On enable it takes a random lane that differs from the last obstacle's
 * and snaps there through LaneController. When it touches a non-ethereal player in the same lane,
 * it either damages the player or, while coin collision is on, turns the damage into coins, then
 * returns to the ObjectPooler. A still obstacle that reaches an ObstacleCollider eases the spawn
 * allowances and repools itself. A moving one damages enemies whose weakness matches its element
 * and destroys other obstacles with an effect. It mutes its audio while paused.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour
{
	public int element;
	public float damage;
	public bool isMoving;
	public GameObject coinCollisionAnimation;
    public GameObject destroyAnimation;
    
    float collisionPad;
	int lane;
	/// <summary>
	/// Static, so all obstacles share it and each spawn compares against the one before it.
	/// </summary>
	static int previousLane;

	GameObject worldObjects;
	GameController gameController;
	LaneController laneController;
	PlayerController playerController;
	ObjectPooler objectPooler;
	Rigidbody rb;
    AudioSource audioSource;
	
	void Awake()
	{
        gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		objectPooler = GameObject.FindWithTag("ObjectPooler").GetComponent<ObjectPooler>();
		worldObjects = GameObject.FindWithTag("WorldObjects");
		laneController = GetComponent<LaneController>();
        audioSource = GetComponent<AudioSource>();
	}

	void OnEnable()
	{			
		// Rolls again until the lane differs from the last spawn's; with 3 lanes, after lane 1
		// only 0 or 2 is kept.
		do
		{
			lane = laneController.RandomLaneIndex();
		}
		while(previousLane==lane);
		previousLane = lane;
		
		laneController.setCurrentLane(lane);
		laneController.setPosition();
	}
    
    void Update()
    {
        // Obstacles without an AudioSource skip muting.
        if (audioSource!=null)
        {
            if (gameController.IsPaused)
            {
                audioSource.mute = true;
            }
            else
            {
                audioSource.mute = false;
            }
        }
    }
	
	void OnTriggerEnter(Collider other)
	{
        // Overlapping the player is not enough: the lane indices must match too.
        if(other.CompareTag("Player") && playerController.getCurrentLane() == laneController.getCurrentLane())
		{
            if (!playerController.IsEthereal)
            {
                if(playerController.IsCoinCollisionOn)
                {
                    InstantiateCoinCollisionAnimation();
                    // Coins are damage times the player's CoinCollision multiplier, truncated:
                    // damage 10 with multiplier 1.5 gives 15, and with 0.25 gives 2.
                    gameController.IncreaseCoins((int)(damage*playerController.gameObject.GetComponent<CoinCollision>().multiplier));                    
                }
                else
                {
                    playerController.PlayerAttainDamage(damage);
                }

				// Only a non-ethereal hit repools the obstacle, so an ethereal player leaves it in
				// play.
				objectPooler.Repool(gameObject);
            }
		}

        if (!isMoving)
        {
            if(other.CompareTag("ObstacleCollider"))
			{
				gameController.setObstacleSpawnWaveAllowance(Random.Range(.3f,.6f));
                gameController.setObstacleSpawnCountAllowance(1);
			}

			if(other.CompareTag("ObstacleCollider"))
			{
                objectPooler.Repool(gameObject);
			}
        }
        else
        {
            // Moving obstacles only hurt enemies whose weaknessElement equals this element and
            // otherwise pass through.
            if(other.CompareTag("Enemy"))
            {
                EnemyController tempEnemyController = other.gameObject.GetComponent<EnemyController>();
                
                if (tempEnemyController.weaknessElement == element)
                {
                    tempEnemyController.EnemyAttainDamage(damage);
                }
            }

            if(other.CompareTag("Obstacle"))
            {
                DestroyGameObject(other.gameObject);
            }
        }
	}

	public void InstantiateCoinCollisionAnimation()
	{
		GameObject tempGameObject = objectPooler.getAnimation(coinCollisionAnimation.name);
		// Raises the effect 0.6 above the obstacle and parents it under the WorldObjects object.
		tempGameObject.transform.position = new Vector3(transform.position.x,transform.position.y+0.6f,transform.position.z);
		tempGameObject.transform.parent = worldObjects.transform;
	}
    
    /// <summary>
    /// Removes the object passed in, not this one, which keeps moving. DestroyObject removes this
    /// object instead. Both raise the effect by 0.4.
    /// </summary>
    public void DestroyGameObject(GameObject tempGameObject)
    {
		GameObject tempA = objectPooler.getAnimation(destroyAnimation.name);
		tempA.transform.position = new Vector3(tempGameObject.transform.position.x,tempGameObject.transform.position.y+0.4f,tempGameObject.transform.position.z);
		tempA.transform.parent = worldObjects.transform;
        objectPooler.Repool(tempGameObject);
    }

    public void DestroyObject()
    {
        GameObject tempA = objectPooler.getAnimation(destroyAnimation.name);
		tempA.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y+0.4f,gameObject.transform.position.z);
		tempA.transform.parent = worldObjects.transform;
        objectPooler.Repool(gameObject);
    }
}
