/*
 * An ability button for fire form. When pressed with no perk running and a charge available, it
 * sets the shared PerkDuration to a level-based duration, spawns the ability UI and spends a
 * charge. Update then calls Effect, which keeps PlayerController.HasFireForm true until the timer
 * is no longer positive. PlayerController turns that flag into doubled damage in FireFormChecker.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FireForm : MonoBehaviour, IPointerDownHandler {

    public GameObject abilityUI;

    private float duration;

    private float[] durations = new float[] { 8, 10, 12, 14 };

    private PlayerController playerController;
    private AbilityController abilityController;
    private bool hasActivated;
    // Use this for initialization
    void Start () {
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        abilityController = GetComponent<AbilityController>();

        setAttributes();
    }

    void Update()
    {
        if (hasActivated)
        {
            Effect();
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        // Needing an idle timer keeps fire form from overlapping a pickup perk or another form.
        if (playerController.PerkDuration == 0.0f && abilityController.Charges > 0)
        {
            // The timer is set before Activate, so the first Effect call already sees a positive
            // duration.
            playerController.PerkDuration = duration;
            Activate();
            Instantiate(abilityUI);
            abilityController.DecreaseCharge(1);
        }
    }

    public void Effect()
    {
        if (playerController.PerkDuration > 0)
        {
            playerController.HasFireForm = true;
        }
        else
        {
            hasActivated = false;
            playerController.HasFireForm = false;
        }
    }

    public void setAttributes()
    {
        // The level is read under the sibling AbilityController's key, so Start must get that
        // component first. Saved levels must be 0 to 3.
        duration = durations[DataManager.GetInt(abilityController.key+"-Level", 0)];
    }

    public void Activate()
    {
        hasActivated = true;
    }
}
