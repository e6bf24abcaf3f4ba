/*
 * The body of a power-up pickup. On Start it moves itself under the WorldObjects object. While it
 * touches a Coin, it nudges itself back along z so the two don't overlap. The perk scripts call
 * InstantiateUI and Repool when the player collects it, taking the indicator from the pool and
 * then pooling or destroying the pickup.
 */
using UnityEngine;

public class PerksController : MonoBehaviour {

    public GameObject powerUpUI;
    public bool canDestroy;
    public bool willReset = true;

    /// <summary>
    /// Changed through IsCoinCollisionOn. OnDisable sets it back to true when willReset is set, so
    /// a reused pooled pickup starts with the nudge enabled.
    /// </summary>
    private bool isCoinCollisionOn = true;

    private ObjectPooler objectPooler;
    private GameObject worldObjects;

    // Use this for initialization
    void Start () {
        objectPooler = GameObject.FindWithTag("ObjectPooler").GetComponent<ObjectPooler>();
        worldObjects = GameObject.FindWithTag("WorldObjects");
        transform.parent = worldObjects.transform;
    }

    void OnDisable()
    {
        if (willReset)
        {
            isCoinCollisionOn = true;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Coin"))
        {
            if (isCoinCollisionOn)
            {
                // Each coin contact moves the pickup 0.6 to 0.9 units toward negative z. Further
                // contacts keep moving it until it is clear.
                transform.position = new Vector3(
                    transform.position.x,
                    transform.position.y,
                    transform.position.z - Random.Range(0.6f, 0.9f));
            }
        }
    }

    public void Repool()
    {
        // canDestroy marks a one-off instance. Any other pickup goes back to the pool for reuse.
        if (canDestroy)
        {
            Destroy(gameObject);
        }
        else
        {
            objectPooler.Repool(gameObject);
        }
    }

    public void InstantiateUI()
    {
        // Takes the UI object from the pool by the prefab's name instead of creating a new one.
        // The object it gets back is not used here.
        objectPooler.getPoolObject(powerUpUI.name);
    }

    public bool IsCoinCollisionOn
    {
        get
        {
            return isCoinCollisionOn;
        }

        set
        {
            isCoinCollisionOn = value;
        }
    }
}
