/*
 * Moves one boss projectile along its lane and resolves what it hits. Awake finds the scene
 * objects by tag, fixes the damage from the player's starting life, and places the projectile in a
 * random lane or in the boss's lane. FixedUpdate then drives it sideways at a constant speed. On a
 * trigger it damages the player, turns into coins, or damages an enemy whose weakness matches its
 * element, and it destroys itself in each of those cases.
 */
using UnityEngine;

public class BossAttackController : MonoBehaviour
{
    public float speed;
    public float damageMultiplier;
    public float heightPad;
    public float yPad;
    public float element;
    public bool isMotionLess;
    public bool hasRandomLane;
    public GameObject coinCollisionAnimation;
    public GameObject destroyAnimation;

    private float damage;
    private GameObject boss;
    private PlayerController playerController;
    private GameObject player;
    private BossController bossController;
    private LaneController laneController;
    private Rigidbody rb;
    private GameController gameController;
    private ObjectPooler objectPooler;
    private GameObject worldObjects;
    
    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        boss = GameObject.FindWithTag("Boss");
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        player = GameObject.FindWithTag("Player");
        gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        objectPooler = GameObject.FindWithTag("ObjectPooler").GetComponent<ObjectPooler>();
        worldObjects = GameObject.FindWithTag("WorldObjects");

        laneController = GetComponent<LaneController>();
        bossController = boss.GetComponent<BossController>();

        // Damage scales with the player's starting life, e.g. a life of 100 and a multiplier of
        // 0.25 give 25 per hit.
        damage = playerController.getPlayerInitialLife() * damageMultiplier;

        if(hasRandomLane)
        {
            ChangeLane(laneController.RandomLaneIndex());
        }
        else
        {
            ChangeLane(bossController.getCurrentLane());
        }

        if(isMotionLess)
        {
            // Motionless attacks are parented under the WorldObjects object, so they follow its
            // transform.
            transform.parent = GameObject.FindWithTag("WorldObjects").transform;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // A hit needs both objects in the same lane; an ethereal player is passed through and
            // the projectile survives.
            if (laneController.getCurrentLane() == playerController.getCurrentLane() && !playerController.IsEthereal)
            {
                if (playerController.IsCoinCollisionOn)
                {
                    InstantiateCoinCollisionAnimation();
                    // With coin collision on, the damage becomes coins instead, e.g. 25 damage and
                    // a multiplier of 2 give 50 coins.
                    gameController.IncreaseCoins((int)(damage * playerController.gameObject.GetComponent<CoinCollision>().multiplier));
                }
                else
                {
                    playerController.PlayerAttainDamage(damage);
                }
                
                Destroy(gameObject);
            }
        }
        
        if(other.CompareTag("Enemy"))
        {
            EnemyController enemyController = other.gameObject.GetComponent<EnemyController>();
            if (laneController.getCurrentLane() == enemyController.getCurrentLane())
            {
                // Only an enemy whose weakness equals this element is damaged; otherwise the
                // projectile keeps flying.
                if(enemyController.weaknessElement == element)
                {
                    enemyController.EnemyAttainDamage(damage);
                    Destroy(gameObject);
                }
            }
        }
    }

    void FixedUpdate()
    {
        // Velocity is set again every physics step, so the motion stays along negative local x at
        // the given speed.
        rb.velocity = -(transform.right * speed);
    }

    public void ChangeLane(int lane)
    {
        laneController.setCurrentLane(lane);
        // x is the lane object's x plus heightPad, y is the lane index plus yPad, and z adds the
        // player's z to the current z; e.g. a projectile at z 2 with the player at z 0 stays at z
        // 2.
        transform.position = new Vector3(laneController.getLane(laneController.getCurrentLane()).transform.position.x + heightPad, laneController.getCurrentLane() + yPad, player.transform.position.z + transform.position.z);
    }

    public void InstantiateCoinCollisionAnimation()
    {
        var temporaryGameObject = objectPooler.getAnimation(coinCollisionAnimation.name);
        temporaryGameObject.transform.position = new Vector3(transform.position.x, transform.position.y + 0.4f, transform.position.z);
        temporaryGameObject.transform.parent = worldObjects.transform;
    }

    public void DestroyObject()
    {
        var temporaryGameObject = objectPooler.getAnimation(destroyAnimation.name);
        // The pooled animation's own y is kept as an offset above this projectile's y.
        temporaryGameObject.gameObject.transform.position = new Vector3(transform.position.x, temporaryGameObject.gameObject.transform.position.y + transform.position.y, transform.position.z);
        temporaryGameObject.transform.parent = worldObjects.transform;
        Destroy(gameObject);
    }
}
