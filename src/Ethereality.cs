/*
 * A pickup perk that makes the player ethereal for a level-based duration. Pickup starts it only
 * while the shared PerkDuration is 0, and it sets that timer itself. WaterForm calls Activate
 * directly and sets duration itself. Once active, Effect runs every frame, keeping IsEthereal true
 * while PerkDuration is positive and clearing it, along with hasActivated, when it is not.
 */
using UnityEngine;

public class Ethereality : MonoBehaviour {

    public float duration;
    public Color color;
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
        // The perk is ignored while any other perk or form holds the shared timer.
        if (other.name.Contains("PowerUp-Ethereality") && playerController.PerkDuration == 0) {
            playerController.PerkDuration = duration;
            Activate();
            other.GetComponent<PerksController>().InstantiateUI();
            other.GetComponent<PerksController>().Repool();
        }
    }

    public void Effect()
    {
        if (playerController.PerkDuration > 0) {
            // Set every frame rather than once, so the flag stays on for the whole spell.
            playerController.IsEthereal = true;
        }
        else {
            hasActivated = false;
            playerController.IsEthereal = false;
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
