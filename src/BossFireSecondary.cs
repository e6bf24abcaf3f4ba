/*
 * Spawns attackCount copies of the secondary projectile, one every spawnInterval, all in this
 * object's lane and each further along z. Each copy is parented here. zPosition advances after
 * each copy, e.g. a start of 2 and an increment of 1.5 give 2, 3.5 and 5 for three copies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossFireSecondary : MonoBehaviour
{
    public GameObject secondaryAttack;
    public int attackCount;
    public float spawnInterval;
    public float zPosition;
    public float zPositionIncrement;

    private LaneController laneController;

    void Start()
    {
        laneController = GetComponent<LaneController>();
        StartCoroutine(Attack());
    }

    IEnumerator Attack()
    {
        for(int i = 0; i < attackCount; i++)
        {
            GameObject attack = Instantiate(secondaryAttack);
            attack.transform.parent = transform;
            attack.transform.position = new Vector3(attack.transform.position.x, attack.transform.position.y, zPosition);
            // ChangeLane adds the player's z to the z set just above.
            attack.GetComponent<BossAttackController>().ChangeLane(laneController.getCurrentLane());
            zPosition += zPositionIncrement;
            yield return new WaitForSeconds(spawnInterval);
        }
    }
}
