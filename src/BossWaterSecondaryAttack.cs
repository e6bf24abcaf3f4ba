/*
 * A hide projectile of the water boss that the player can destroy by touch. A touch counts only if
 * the player's element matches weaknessElement or fire form is on. It then marks the player as
 * connected, plays a pooled destroy animation and removes the projectile. While the boss is
 * hidden, a touch on a projectile past z -1.2 reveals the boss with a 30 percent chance, spawning
 * a deform effect and ending the hide.
 */
using UnityEngine;

public class BossWaterSecondaryAttack : MonoBehaviour {
    public int weaknessElement;
    public GameObject destroyAnimation;
    public GameObject bossDeform;

    private BossWaterController bossWaterController;
    private PlayerController playerController;
    private GameObject worldObjects;
    private ObjectPooler objectPooler;
    
    // Use this for initialization
    void Start () {
        bossWaterController = GameObject.FindWithTag("Boss").GetComponent<BossWaterController>();
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        objectPooler = GameObject.FindWithTag("ObjectPooler").GetComponent<ObjectPooler>();
        worldObjects = GameObject.FindWithTag("WorldObjects");
    }
	
    public void OnTouch()
    {
        if (playerController.getCurrentElement() == weaknessElement || playerController.HasFireForm)
        {
            if (!bossWaterController.HasFound)
            {
                // Both conditions are needed, e.g. z -1.5 with a draw of 0.2 reveals the boss,
                // while z -1.0 never does.
                if (transform.position.z < -1.2f && Random.value < 0.3f)
                {
                    Deform();
                    // This sets HasFound, so no other projectile can reveal the boss again during
                    // this hide.
                    bossWaterController.HideDeactivate();
                }
            }

            playerController.HasConnected = true;
            InstantiateDestroyAnimation();
            Destroy(gameObject);
        }
    }

    private void Deform()
    {
        var temporaryDeform = Instantiate(bossDeform);
        temporaryDeform.transform.position = new Vector3(transform.position.x, transform.position.y + 0.4f, transform.position.z);
        temporaryDeform.transform.parent = worldObjects.transform;
    }

    private void InstantiateDestroyAnimation()
    {
        var temporaryGameObject = objectPooler.getAnimation(destroyAnimation.name);
        temporaryGameObject.transform.position = new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z);
        temporaryGameObject.transform.parent = worldObjects.transform;
    }
}
