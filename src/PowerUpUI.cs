/*
 * A perk's on-screen indicator, taken from the pool when a perk starts. On any frame the shared
 * perk timer is exactly 0, it goes back to the pool, so it lasts only as long as a perk or form
 * runs.
 */
using UnityEngine;

public class PowerUpUI : MonoBehaviour {
    
    private PlayerController playerController;
    private ObjectPooler objectPooler;

    // Use this for initialization
    void Start () {
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        objectPooler = GameObject.FindWithTag("ObjectPooler").GetComponent<ObjectPooler>();
    }
	
	// Update is called once per frame
	void Update () {
        if(playerController.PerkDuration == 0)
        {
            objectPooler.Repool(gameObject);
        }
	}
}
