/*
 * A portal that changes the world. When the player touches it in the same lane, it tells
 * SurvivalController and GameController to switch to its world, then destroys itself. When it
 * overlaps a coin or an obstacle, it slides back along z so they don't share a spot.
 */
using UnityEngine;

public class PortalController : MonoBehaviour {

    public int world;
    public float heightPad;
    public float yPad;
    public bool isWorldObject = false;

    private SurvivalController survivalController;
    private GameController gameController;
    private LaneController laneController;

    void Awake()
    {
        gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        survivalController = GameObject.FindWithTag("GameController").GetComponent<SurvivalController>();
        laneController = GetComponent<LaneController>();

        // Only portals marked as world objects are moved under the WorldObjects object.
        if (isWorldObject)
        {
            transform.parent = GameObject.FindWithTag("WorldObjects").transform;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The player is found by tag instead of through the collider that entered, so one
            // object must carry the "Player" tag.
            PlayerController player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
            // Contact from a neighbouring lane does not change the world.
            if (laneController.getCurrentLane() == player.getCurrentLane())
            {
                // world is set before SetWorldValues runs, then GameController applies its own
                // values and the switch.
                survivalController.world = world;
                survivalController.SetWorldValues();
                gameController.ChangeWorldValues();
                gameController.ChangeWorld(world);
                Destroy(this.gameObject);
            }
        }

        if (other.CompareTag("Coin") || other.CompareTag("Obstacle"))
        {
            // Each coin or obstacle contact moves the portal 0.5 to 0.7 units toward negative z.
            transform.position = new Vector3(
                transform.position.x, 
                transform.position.y, 
                transform.position.z - Random.Range(0.5f, 0.7f));
        }
    }
}
