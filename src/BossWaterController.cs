/*
 * Drives the water boss, which attacks only from within one lane of the player and can hide. A
 * hide stops the attack loop, heals the boss in steps, spawns hide projectiles and switches the
 * boss off through BossController.Deactivate. The hide ends when its duration runs out or a hide
 * projectile reveals the boss. HideDeactivate then reactivates the boss, starts the cooldown
 * before the next hide and restarts attacking. Hiding needs life at 60 percent or less.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossWaterController : MonoBehaviour {
    public GameObject[] attacks;
    public float specialChance;
    public float durationDecrement;
    public BossRegen bossRegen;
    public BossHide bossHide;
    public GameObject deform;
    public GameObject sprite;
    private Animator objectAnimator;
    private Animator spriteAnimator; 

    private BossController bossController;
    private LaneMovementController laneMovementController;
    private PlayerController playerController;
    private bool hasIncreasedAttackPower;
    private bool hasFound;
    

    // Use this for initialization
    void Awake()
    {
        bossController = GetComponent<BossController>();
        laneMovementController = GetComponent<LaneMovementController>();
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        spriteAnimator = sprite.GetComponent<Animator>();
        objectAnimator = GetComponent<Animator>();

        // Attack's starting delay also applies each time Attack is restarted after a hide.
        StartCoroutine(Attack());
    }

    // Update is called once per frame
    void Update()
    {
        if(!hasIncreasedAttackPower)
        {
            IncreaseAttackPower();
        }

        // At 65 percent or less the secondary can be picked, but Attack only hides at 60 percent
        // or less; between the two, the pick becomes a primary.
        if(bossController.life/bossController.getInitialLife() <= 0.65)
        {
            bossController.attackChance.secondary = specialChance;
        }
        else
        {
            bossController.attackChance.secondary = 0;
        }
    }

    public void IncreaseAttackPower()
    {
        if (bossController.life / bossController.getInitialLife() <= 0.6f)
        {
            bossController.attackChance.secondary = specialChance;
            bossController.bossAttackInterval.primaryMinInterval -= durationDecrement;
            bossController.bossAttackInterval.primaryMaxInterval -= durationDecrement;
            hasIncreasedAttackPower = true;
        }      
    }

    IEnumerator Attack()
    {
        yield return new WaitForSeconds(Random.Range(2.4f, 2.7f));
        while (true)
        {
            int laneDifference = Mathf.Abs(playerController.getCurrentLane() - laneMovementController.getCurrentLane());
            // E.g. the player in lane 2 and the boss in lane 3 differ by 1, so the boss may
            // attack; lane 0 against lane 3 makes it wait.
            if (!laneMovementController.HasMoved() && laneDifference <= 1)
            {
                int attack = bossController.AttackPicker();
                if (attack == 1 && Time.timeSinceLevelLoad > bossHide.IntervalEnd && bossController.life/bossController.getInitialLife() <=0.6f)
                {
                    HideActivate();
                }
                else
                {
                    // Every pick that does not start a hide becomes a primary, including the
                    // special.
                    attack = 0;
                    Instantiate(attacks[attack]);
                }

                yield return new WaitForSeconds(bossController.bossAttackInterval.getAttackInterval(attack));
            }
            else
            {
                yield return 0;
            }
        }
    }

    IEnumerator Regen()
    {
        while (true)
        {
            // E.g. life 50 with a rate of 2 becomes 52, never passing the initial life.
            bossController.life = Mathf.Clamp(bossController.life + bossRegen.rate, 0, bossController.getInitialLife());
            yield return new WaitForSeconds(bossRegen.interval);
        }
    }

    IEnumerator Hide()
    {
        // Spawns hide projectiles every 1.2 to 1.8 seconds until the boss is found or the hide
        // time runs out.
        while(!hasFound && Time.timeSinceLevelLoad < bossHide.EndTime)
        {
            Instantiate(attacks[1]);
            yield return new WaitForSeconds(Random.Range(1.2f, 1.8f));
        }
        HideDeactivate();
    }

    public void HideActivate()
    {
        hasFound = false;

        bossHide.EndTime = Time.timeSinceLevelLoad + bossHide.duration;
        // Stops Attack and any earlier Regen or Hide on this component before the hide coroutines
        // start.
        StopAllCoroutines();
        StartCoroutine(Regen());
        StartCoroutine(Hide());
        Deform();
       
        // Started on this component, so it keeps running after it calls StopAllCoroutines on
        // BossController, which ends the armour cycle.
        StartCoroutine(bossController.Deactivate());
    }

    public void HideDeactivate()
    {
        // Marking the boss found ends the Hide loop and keeps later hide projectiles from
        // revealing it again.
        hasFound = true;

        bossHide.EndTime = 0;
        bossHide.IntervalEnd = Time.timeSinceLevelLoad + bossHide.interval;
        // Stops Regen, so healing lasts only for the hide.
        StopAllCoroutines();
        StartCoroutine(bossController.Activate());
        StartCoroutine(Attack());
        StartCoroutine(Reform());
    }

    IEnumerator Reform()
    {
        // The sprite reforms 0.8 seconds after the boss is reactivated.
        yield return new WaitForSeconds(0.8f);
        spriteAnimator.SetBool("isHiding", false);
        objectAnimator.SetBool("isActivated", true);
    }

    void Deform()
    {
        spriteAnimator.SetBool("isHiding", true);
        objectAnimator.SetBool("isActivated", false);
        var temporaryDeform = Instantiate(deform);
        temporaryDeform.transform.position = new Vector3(transform.position.x, transform.position.y + 0.4f, transform.position.z);
        temporaryDeform.transform.parent = GameObject.FindWithTag("WorldObjects").transform;
    }

    public bool HasFound
    {
        set { hasFound = value; }
        get { return hasFound; }
    }
}
