/*
 * Holds the player's state: life, armor, damage, lane, speed, the shared perk timer and the status
 * flags that perks and forms set. Each frame Update recomputes damage from fire form, checks for
 * death, passes the state to the sprite and main animators and tells the mover whether to move.
 * Perks and ability forms coordinate through PerkDuration: they start only when it is 0 and end
 * their effects when it is not positive. Damage hits armor first, and only what armor doesn't
 * absorb reaches life.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PlayerController : MonoBehaviour {

    public int currentElement;
	public int initialDamage = 30;

    public float initialPlayerSpeed = 1.1f;

    private bool isRunning = true;
    private int damage;
    private int lane;

    /// <summary>
    /// initialLife comes from the saved "PlayerLife" value, 300 by default. It is the upper bound
    /// when damage and Regen clamp life.
    /// </summary>
    private float initialLife;
    private float life;

    private float armor;
    private float perkDuration;
    private float playerSpeed;

    private Animator animator;
    private PlayerMovementController playerMovementController;
    private Animator playerSpriteAnimator;
    private GameController gameController;
    private GameObjectMover playerMover;

    private bool isEthereal;
    private bool isCoinCollisionOn;
    private bool hasFireForm;
    private bool hasConnected;
    private bool hasRegen;

    // Use this for initialization
    void Awake () {
        gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        playerMover = GetComponent<GameObjectMover>();
        playerMovementController = GetComponent<PlayerMovementController>();
        // Starts in the lane its LaneController placed it in; MovePlayer keeps the two in step.
        lane = GetComponent<LaneController>().getCurrentLane();
        // The first child must have an Animator. It drives the running and life states of the
        // sprite, while the Animator on this object drives the perk visuals.
        playerSpriteAnimator = gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>();
        animator = GetComponent<Animator>();

        initialLife = DataManager.GetFloat("PlayerLife", 300);
        life = initialLife;

        damage = initialDamage;
        playerSpeed = initialPlayerSpeed;
    }
	
	// Update is called once per frame
	void Update () {
        // Damage is rebuilt from initialDamage here every frame, before other checks, so a perk
        // that changes damage must reapply it every frame.
        FireFormChecker();
        PlayerDeathChecker();

        playerSpriteAnimator.SetBool("isRunning", isRunning);
        playerSpriteAnimator.SetInteger("life", (int)life);

        // Movement follows isRunning, so once PlayerDeathChecker clears it the mover stops.
        playerMover.willMove = isRunning;

        animator.SetFloat("perkDuration", perkDuration);
        animator.SetBool("hasEthereal", isEthereal);
        animator.SetBool("hasCoinCollision", isCoinCollisionOn);
        animator.SetBool("hasRegen", hasRegen);

        // After a win, and while not paused, the timer is forced to 0 every frame, which ends any
        // running perk or form.
        if (gameController.HasPlayerWon && !gameController.IsPaused)
        {
            perkDuration = 0.0f;
        }
    }

    /// <summary>
    /// Each run turns off lane input, steps the player 0.05 back along z if it is still in front of
    /// z = -9, then waits 0.5 seconds. One run moves just one step.
    /// </summary>
    public IEnumerator PlayerWonEvent()
    {
        playerMovementController.enabled = false;

        if (gameObject.transform.position.z > -9.0f) {
            gameObject.transform.position = new Vector3(
                gameObject.transform.position.x,
                gameObject.transform.position.y,
                gameObject.transform.position.z - 0.05f);
        }

        yield return new WaitForSeconds(0.5f);
    }

    public void PlayerAttainDamage(float damage)
    {
        // Example: 20 armor and 30 damage leaves armor at -10, so 10 comes off life and armor is
        // set to 0. Life is not clamped on this path, and the death check treats any value at or
        // below 0 as death.
        if (armor > 0)
        {
            armor -= damage;
            if (armor < 0)
            {
                life -= Mathf.Abs(armor);
                armor = 0.0f;
            }
        }
        else
        {
            // Clamped between 0 and initialLife.
            life = Mathf.Clamp(life - damage, 0, initialLife);
        }

        // Any hit resets the GameController multiplier, even one that armor fully absorbs.
        gameController.ResetMultiplier();
        StartCoroutine(PlayerAttainDamageAnimation());
    }

    public void FireFormChecker()
    {
        if (hasFireForm)
        {
            // Example: initialDamage 30 becomes 60 while fire form is on.
            damage = initialDamage * 2;
        }
        else
        {
            damage = initialDamage;
        }
    }

    public void PlayerDeathChecker()
    {
        // This runs every frame while life is at or below 0, so these values are set again on
        // every one of those frames.
        if (life <= 0)
        {
            perkDuration = 0.0f;
            gameController.GameOver = true;
            playerMover.willMove = false;
            isRunning = false;
        }
    }

    public void setCurrentElement(int element)
    {
        currentElement = element;
    }

    public int getCurrentElement()
    {
        return currentElement;
    }

    public void setPlayerLife(float value)
    {
        // Stored without clamping. Regen clamps to initialLife before it calls this.
        life = value;
    }

    public float getPlayerLife()
    {
        return life;
    }

    public float getPlayerInitialLife()
    {
        return initialLife;
    }

    public int getCurrentLane()
    {
        return lane;
    }

    public void setCurrentLane(int lane)
    {
        // MovePlayerController updates this after each lane change, and portals compare it with
        // their own lane.
        this.lane = lane;
    }

    public int getPlayerDamage()
    {
        return damage;
    }

    public void setPlayerDamage(int value)
    {
        damage = value;
    }

    public float PlayerSpeed
    {
        get
        {
            return playerSpeed;
        }

        set
        {
            playerSpeed = value;
        }
    }

    public bool IsEthereal
    {
        get
        {
            return isEthereal;
        }

        set
        {
            isEthereal = value;
        }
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

	public bool HasRegen
	{
		get
		{
			return hasRegen;
		}

		set
		{
			hasRegen = value;
		}
	}

    public bool HasFireForm
	{
		get
		{
			return hasFireForm;
		}

		set
		{
			hasFireForm = value;
		}
	}

    public bool HasConnected
	{
		get
		{
			return hasConnected;
		}

		set
		{
			hasConnected = value;
		}
	}

    public bool IsRunning
    {
        get
        {
            return isRunning;
        }

        set
        {
            isRunning = value;
        }
    }

    /// <summary>
    /// The timer shared by all perks and forms. The == 0 checks elsewhere depend on it being reset
    /// to exactly 0.
    /// </summary>
    public float PerkDuration
    {
        get
        {
            return perkDuration;
        }

        set
        {
            perkDuration = value;
        }
    }

    public float Armor
    {
        get
        {
            return armor;
        }

        set
        {
            // Stored without bounds. EarthForm clamps the value before setting it.
            armor = value;
        }
    }

    /// <summary>
    /// WaterForm uses this to set its hasAvalon animator flag.
    /// </summary>
    public Animator PlayerAnimator
    {
        get
        {
            return animator;
        }

        set
        {
            animator = value;
        }
    }

    IEnumerator PlayerAttainDamageAnimation()
    {
        // isHurt stays on for 0.3 seconds per hit.
        animator.SetBool("isHurt", true);
        yield return new WaitForSeconds(0.3f);
        animator.SetBool("isHurt", false);
    }
}
