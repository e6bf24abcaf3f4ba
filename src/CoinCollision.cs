/*
 * A pickup perk that turns on the player's IsCoinCollisionOn flag for a level-based duration. It
 * starts only when the shared PerkDuration timer is 0, and it sets that timer itself. Update then
 * calls Effect each frame, which sets the flag again until PerkDuration is no longer positive,
 * then clears both the flag and hasActivated.
 */
using UnityEngine;

public class CoinCollision : MonoBehaviour {

    public float duration;
    public float multiplier;
    public int level;

    /// <summary>
    /// The flag is set again at most every 0.25 seconds of level time, not every frame.
    /// </summary>
    private float interval = 0.25f;
    private float intervalEndTime;

    private PlayerController playerController;

    private bool hasActivated = false;

    public string key = string.Empty;

    private float[] durations = new float[] { 12f, 14.5f, 16.5f, 18.5f };
    private float[] multipliers = new float[] { 0.3f, 0.35f, 0.4f, 0.45f };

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
        // PerkDuration is shared by every perk and form, so a pickup is ignored while any other
        // effect runs.
        if (other.name.Contains("PowerUp-CoinCollision") && playerController.PerkDuration == 0) {
            playerController.PerkDuration = duration;
            Activate();

            other.GetComponent<PerksController>().InstantiateUI();
            other.GetComponent<PerksController>().Repool();
        }
    }

    public void Effect()
    {
        if (playerController.PerkDuration > 0) {
            // intervalEndTime starts at 0, so the first Effect call sets the flag at once.
            if(Time.timeSinceLevelLoad >= intervalEndTime)
            {
                playerController.IsCoinCollisionOn = true;
                intervalEndTime = Time.timeSinceLevelLoad + interval;
            }
        }
        else {
            hasActivated = false;
            playerController.IsCoinCollisionOn = false;
        }
    }

    public void setAtrributes()
    {
        if (!key.Equals(string.Empty))
        {
            // Both values come from the level saved under key + "-Level", or from the inspector
            // level when key is empty. Either level must be 0 to 3.
            duration = durations[DataManager.GetInt(key+"-Level", 0)];
            multiplier = multipliers[DataManager.GetInt(key+"-Level", 0)];
        }
        else
        {
            duration = durations[level];
            multiplier = multipliers[level];
        }
    }

    public void Activate()
    {
        hasActivated = true;
    }
}
