/*
 * A pickup perk that heals the player in steps for a level-based duration. Pickup starts it only
 * while the shared PerkDuration is 0, and it sets that timer itself. WaterForm calls Activate
 * directly and sets level and duration itself. While active, Effect adds regenRate life every
 * regenInterval seconds, capped at initial life, and keeps HasRegen set until the timer is no
 * longer positive.
 */
using UnityEngine;

public class Regen : MonoBehaviour {

    public float duration;
    public float regenRate;
    /// <summary>
    /// Set in the inspector. At 0, healing happens every frame.
    /// </summary>
    public float regenInterval;
    public int level;

    private float regenIntervalEndTime;

    private PlayerController playerController;

    private bool hasActivated = false;

    public string key = string.Empty;

    /// <summary>
    /// Durations and heal amounts by level, so the level must be 0 to 3.
    /// </summary>
    private float[] durations = new float[] { 12f, 12f, 16f, 15f };
    private float[] regenRates = new float[] { 5f, 7.5f, 7.5f, 10f };

    // Use this for initialization
    void Start () {
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        setAtrributes();
    }

    // Update is called once per frame
    void Update () {
        if (hasActivated) {
            Effect();
        } 
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains("PowerUp-Regen") && playerController.PerkDuration == 0) {
            playerController.PerkDuration = duration;
            Activate();
            other.GetComponent<PerksController>().InstantiateUI();
            other.GetComponent<PerksController>().Repool();
        }
    }

    public void Effect()
    {
        if(playerController.PerkDuration > 0) {

            // Example: regenRate 7.5 and regenInterval 1 heals 7.5 per second. Since
            // regenIntervalEndTime starts at 0, the first heal comes at once.
            if(Time.timeSinceLevelLoad >= regenIntervalEndTime)
            {
                // The clamp keeps life between 0 and initialLife, because setPlayerLife does not
                // clamp.
                playerController.setPlayerLife(Mathf.Clamp(playerController.getPlayerLife() + regenRate, 0, playerController.getPlayerInitialLife()));
                regenIntervalEndTime = Time.timeSinceLevelLoad + regenInterval;
            }
            // Drives the player's hasRegen animator flag.
            playerController.HasRegen = true;
        }
        else {
            playerController.HasRegen = false;
            hasActivated = false;
        }
    }

    public void setAtrributes()
    {
        if (!key.Equals(string.Empty))
        {
            // The level comes from saved data under key + "-Level", or from level when key is
            // empty.
            duration = durations[DataManager.GetInt(key+"-Level", 0)];
            regenRate = regenRates[DataManager.GetInt(key + "-Level", 0)];
        }
        else
        {
            duration = durations[level];
            regenRate = regenRates[level];
        }
    }

    public void Activate()
    {
        hasActivated = true;
    }
}
