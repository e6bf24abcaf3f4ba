/*
 * Drives the fire boss's attacks on top of BossController. After a short random delay, Attack
 * loops. Whenever the boss is not changing lanes, it starts the attack animation, asks
 * AttackPicker for an attack and spawns it; the special is limited by a cooldown kept in
 * bossFireSpecial. Update ends the attack animation 0.4 seconds after it began. Once life falls to
 * 60 percent, the special chance is set and the primary and secondary intervals are shortened,
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossFireController : MonoBehaviour
{
    public GameObject[] attacks;
    public BossFireSpecial bossFireSpecial;
    public GameObject sprite;
    
    public float specialChance;
    public float durationDecrement;

    private float attackAnimationEndtime;
    private float attackAnimationDuration = 0.4f;
    private BossController bossController;
    private Animator animator;
    private LaneMovementController laneMovementController;
    private bool hasIncreasedAttackPower;

    // Use this for initialization
    void Start()
    {
        bossController = GetComponent<BossController>();
        laneMovementController = GetComponent<LaneMovementController>();
        animator = sprite.GetComponent<Animator>();

        StartCoroutine(Attack());
    }

    // Update is called once per frame
    void Update()
    {
        if (!hasIncreasedAttackPower)
        {
            IncreaseAttackPower();
        }

        // Turns the animation off once the end time set by the last attack has passed.
        if (Time.timeSinceLevelLoad > attackAnimationEndtime)
        {
            animator.SetBool("isAttacking", false);
        }
    }

    public void IncreaseAttackPower()
    {
        // E.g. 60 of 100 life gives 0.6 and triggers once.
        if (bossController.life / bossController.getInitialLife() <= 0.6)
        {
            bossController.attackChance.special = specialChance;
            bossController.bossAttackInterval.secondaryMinInterval -= durationDecrement;
            bossController.bossAttackInterval.secondaryMaxInterval -= durationDecrement;
            bossController.bossAttackInterval.primaryMinInterval -= durationDecrement;
            bossController.bossAttackInterval.primaryMaxInterval -= durationDecrement;
            hasIncreasedAttackPower = true;
        }
    }

    IEnumerator Attack()
    {
        yield return new WaitForSeconds(Random.Range(1f, 1.6f));
        while (true)
        {
            if (!laneMovementController.HasMoved())
            {
                attackAnimationEndtime = Time.timeSinceLevelLoad + attackAnimationDuration;
                animator.SetBool("isAttacking", true);
                int attack = bossController.AttackPicker();
                // The special fires only after its cooldown has run out; firing it sets the next
                // allowed time to now plus interval.
                if (attack == 2 && Time.timeSinceLevelLoad > bossFireSpecial.EndTime)
                {
                    bossFireSpecial.EndTime = Time.timeSinceLevelLoad + bossFireSpecial.interval;
                    Instantiate(attacks[attack]);
                }
                else
                {
                    if (attack == 2)
                    {
                        // A special on cooldown is replaced by a primary or secondary at random,
                        // since integer Random.Range excludes its upper bound of 2.
                        attack = Random.Range(0, 2);
                    }
                    Instantiate(attacks[attack]);
                }

              
                // The wait uses the attack actually spawned, so a replaced special waits a primary
                // or secondary interval.
                yield return new WaitForSeconds(bossController.bossAttackInterval.getAttackInterval(attack));
            }
            else
            {
                yield return 0;
            }
        }
    }
}
