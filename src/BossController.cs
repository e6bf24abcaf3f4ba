/*
 * Holds a boss's life and shared state and runs the parts common to the bosses. Start links itself
 * to the player, game controller and life bar, pauses the game for a six-second introduction, and
 * starts the armour cycle. Update follows the player's movement and checks for death each frame.
 * Element controllers on the same object read its attack chances and intervals, call AttackPicker,
 * and switch it off and on with Deactivate and Activate, which toggle the collider, lane movement
 * and armour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossController : MonoBehaviour
{
    public GameObject introduction;
    public GameObject unlockScreen;
    public GameObject sprite;
    public GameObject shield;
    public BossAttackInterval bossAttackInterval;
    public ArmorDurationHandler armorDurationHandler;
    public AttackChance attackChance;
    public float life;
    public float movementRate;
    public int weaknessElement;
    public string abilityID;
    
    private float[] increasedChance = new float[3];
    private float initialLife;
    private Animator shieldAnimator;
    private GameObjectMover playerMover;
    private PlayerController playerController;
    private LaneMovementController laneMovementController;
    private SequenceManager sequenceManager;
    private GameController gameController;
    private GameObject world;
    private Rigidbody rb;
    private bool isArmorOn;
    private bool isActivated;
    
    void Start()
    {
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        playerMover = GameObject.FindWithTag("Player").GetComponent<GameObjectMover>();
        gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        sequenceManager = GameObject.FindWithTag("GameController").GetComponent<SequenceManager>();
        // The life bar finds its boss through this assignment.
        GameObject.FindWithTag("BossLifeBar").GetComponent<BossLifeBarController>().bossController = this;
        world = GameObject.FindWithTag("World");
        laneMovementController = GetComponent<LaneMovementController>();
        shieldAnimator = shield.GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        laneMovementController.setMovementRate(movementRate);
        // Kept for the life ratios the bar and the element controllers compute, e.g. 40 of 160 is
        // 25 percent.
        initialLife = life;

        StartCoroutine(Introduction());  
        StartCoroutine(Armor());
        // Movement and armour run from the start, so the boss starts out activated.
        isActivated = true;
        gameController.HasBossSpawned = true;
        StartCoroutine(CheckAudio(0.5f));
    }

    void Update()
    {
        if(playerMover.willMove)
        {
          // Matches the speed the player's mover reports while it moves, and stands still
          // otherwise.
          rb.velocity = transform.right * playerMover.speed.getSpeed();
        }
        else
        {
            rb.velocity = Vector3.zero;
        }
        // Checked every frame, so death is handled on the first frame life is 0 or less.
        DestroyBoss();
    }
    
    public void OnTouch()
    {
        if(!isArmorOn)
        {
            // Fire form deals damage whatever the boss's weakness.
            if(playerController.getCurrentElement() == weaknessElement || playerController.HasFireForm)
            {
                AttainDamage(playerController.initialDamage);
            }
        }     
    }

    public IEnumerator CheckAudio(float delay)
    {
        yield return new WaitForSeconds(delay);
        // After the delay, silences the world audio source, and mutes the boss's own source if the
        // game is paused or over at that moment.
        world.GetComponent<AudioSource>().volume = 0;
        if(GetComponent<AudioSource>()!=null)
        {
            if (gameController.IsPaused || gameController.GameOver)
            {
                GetComponent<AudioSource>().mute = true;
            }
            else
            {
                GetComponent<AudioSource>().mute = false;
            }
        }     
    }

    public IEnumerator Armor()
    {
        // Alternates open and armoured phases until life is gone; damage from OnTouch only lands
        // during an open phase.
        while(life > 0)
        {
            isArmorOn = false;
            shieldAnimator.SetBool("isArmorOn", isArmorOn);
            yield return new WaitForSeconds(armorDurationHandler.RestDuration);
            isArmorOn = true;
            shieldAnimator.SetBool("isArmorOn", isArmorOn);
            yield return new WaitForSeconds(armorDurationHandler.ArmorDuration);
        }
    }

    public int AttackPicker()
    {
        int selectedAttack = 0;
        // The draw is clamped to at most 0.9, so a threshold above 0.9 always passes; e.g. with
        // secondary 0.3 plus a bonus of 0.4, a draw below 0.7 picks the secondary, otherwise a
        // fresh draw is tested against the special chance.
        if (Mathf.Clamp(Random.value, 0f, 0.9f) < attackChance.secondary + increasedChance[1])
        {
            selectedAttack = 1;
        }
        else if (Mathf.Clamp(Random.value, 0f, 0.9f) < attackChance.special + increasedChance[2])
        {
            selectedAttack = 2;
        }
        else
        {
            selectedAttack = 0;
        }
        // Bonuses apply to one pick only, so callers must set them again before the next pick.
        for (int i = 0; i < increasedChance.Length; i++)
        {
            increasedChance[i] = 0;
        }
        return selectedAttack;
    }

    public IEnumerator Activate()
    {
        if(!isActivated)
        {
            isActivated = true;
            GetComponent<BoxCollider>().enabled = true;
            // Waits one frame before re-enabling lane movement and restarting the armour cycle.
            yield return 0;
            laneMovementController.Activate();
            StartCoroutine(Armor());
        }
    }

    public IEnumerator Deactivate()
    {
        if (isActivated)
        {
            isActivated = false;
            GetComponent<BoxCollider>().enabled = false;
            yield return 0;
            laneMovementController.Deactivate();
            // Also stops Armor and any other coroutine started on this component.
            StopAllCoroutines();
        }
    }

    IEnumerator Introduction()
    {
        var temporaryIntro = Instantiate(introduction);
      
        gameController.PauseGame();
        // Unscaled time keeps the countdown independent of Time.timeScale.
        float endTime = Time.unscaledTime + 6f;
        while (Time.unscaledTime < endTime)
            yield return 0;
        Destroy(temporaryIntro);
        gameController.ResumeGame();
    }

    public void setIncreasedChance(int index, float chance)
    {
        increasedChance[index] = chance;
    }

    public void AttainDamage(float damage)
    {
        life -= damage;
    }

    public void DestroyBoss()
    {
        if(life <= 0)
        {
            // The unlock screen shows only on the first defeat of this boss; every kill still adds
            // to "BossKills".
            if(DataManager.GetCurrentInt(abilityID +"-Unlocked", 0) == 0)
            {
                DataManager.SetInt(abilityID + "-Unlocked", 1);
                sequenceManager.StartSequence(unlockScreen);
            }
            
            gameController.HasDefeatedBoss = true;
            DataManager.SetInt("BossKills", DataManager.GetInt("BossKills", 0) + 1);
            Destroy(gameObject);
        }
    }

    public int getCurrentLane()
    {
        return laneMovementController.getCurrentLane();
    }

    public float getInitialLife()
    {
        return initialLife;
    }

    public bool IsArmorOn()
    {
        return isArmorOn;
    }
    
    public bool IsActivated()
    {
        return isActivated;
    }
}
