/*
 * A pickup perk that doubles the player's damage for a level-based duration. Pickup starts it only
 * when the shared PerkDuration is 0, and it sets that timer itself. Update then calls Effect each
 * frame until the timer is no longer positive. At that point the timer is pinned to 0 and damage
 * returns to initialDamage.
 */
using UnityEngine;

public class DoubleDamage : MonoBehaviour {

    public float duration;
    public int level;

    private PlayerController playerController;

    private bool hasActivated = false;

    public string key = string.Empty;

    private float[] durations = new float[] { 12f, 14.5f, 16.5f, 18.5f };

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
        if (other.name.Contains("PowerUp-DoubleDamage") && playerController.PerkDuration == 0) {
            playerController.PerkDuration = duration;
            Activate();

            other.GetComponent<PerksController>().InstantiateUI();
            other.GetComponent<PerksController>().Repool();
        }
    }

    public void Effect()
    {
        if (playerController.PerkDuration > 0) {
            // This doubles whatever damage holds at that moment. PlayerController.FireFormChecker
            // resets damage from initialDamage every frame, so the two updates together decide the
            // value. Example: 30 reset, then doubled to 60.
            playerController.setPlayerDamage(playerController.getPlayerDamage() * 2);
        }
        else {
            hasActivated = false;
            // Setting the timer to exactly 0 matters, because the perks and forms test for == 0
            // before they can start.
            playerController.PerkDuration = 0.0f;
            playerController.setPlayerDamage(playerController.initialDamage);
        }
    }

    public void setAtrributes()
    {
        if (!key.Equals(string.Empty))
        {
            // The level comes from saved data under key + "-Level", or from the inspector level
            // when key is empty. Either must be 0 to 3.
            duration = durations[DataManager.GetInt(key+"-Level", 0)];
        }
        else
        {
            duration = durations[level];
        }
    }

    public void Activate()
    {
        hasActivated = true;
    }
}
