/*
 * Drives the earth boss's attacks on top of BossController. Attack waits a short random delay.
 * Then, whenever the boss is not changing lanes, it spawns the attack AttackPicker chooses and
 * waits that attack's interval. Each frame the secondary chance is nudged by whether the player
 * shares the boss's lane. Once life falls to half, the special chance is set and the primary and
 * secondary intervals are shortened, once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossEarthController : MonoBehaviour
{
    public GameObject[] attacks;
    
    public float specialChance;
    public float durationDecrement;

    private BossController bossController;
    private LaneMovementController laneMovementController;
    private PlayerController playerController;
    private bool hasIncreasedAttackPower;

    // Use this for initialization
    void Start()
    {
        bossController = GetComponent<BossController>();
        laneMovementController = GetComponent<LaneMovementController>();
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();

        StartCoroutine(Attack());
    }

    // Update is called once per frame
    void Update()
    {
        if (!hasIncreasedAttackPower)
        {
            IncreaseAttackPower();
        }

        AttackAI();
    }

    public void IncreaseAttackPower()
    {
        // E.g. 80 of 160 life gives 0.5 and triggers; the flag keeps it from repeating.
        if (bossController.life / bossController.getInitialLife() <= 0.5)
        {
            bossController.attackChance.special = specialChance;
            // E.g. a range of 2 to 3 with a decrement of 0.5 becomes 1.5 to 2.5.
            bossController.bossAttackInterval.secondaryMinInterval -= durationDecrement;
            bossController.bossAttackInterval.secondaryMaxInterval -= durationDecrement;
            bossController.bossAttackInterval.primaryMinInterval -= durationDecrement;
            bossController.bossAttackInterval.primaryMaxInterval -= durationDecrement;
            hasIncreasedAttackPower = true;
        }
    }

    public void AttackAI()
    {
        if(playerController.getCurrentLane() == bossController.getCurrentLane())
        {
            // Set every frame because AttackPicker clears the bonus after each pick; sharing a
            // lane lowers the secondary chance, and being in another lane raises it.
            bossController.setIncreasedChance(1, -0.2f);
        }
        else
        {
            bossController.setIncreasedChance(1, 0.4f);
        }
    }

    IEnumerator Attack()
    {
        yield return new WaitForSeconds(Random.Range(1f, 1.6f));
        while (true)
        {
            if(!laneMovementController.HasMoved())
            {
                int attack = bossController.AttackPicker();
                Instantiate(attacks[attack]);
                yield return new WaitForSeconds(bossController.bossAttackInterval.getAttackInterval(attack));
            }
            else
            {
                // While the boss moves between lanes, the loop checks again on the next frame.
                yield return 0;
            }
        }
    }
}
