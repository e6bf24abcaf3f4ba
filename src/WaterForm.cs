/*
 * An ability button that runs the Regen and Ethereality components on the same object together.
 * When pressed with no perk running and a charge available, it gives both components and the
 * shared PerkDuration a level-based duration, activates them, spawns the UI, spends a charge and
 * sets the hasAvalon animator flag. Update clears that flag on any frame the timer is 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WaterForm : MonoBehaviour, IPointerDownHandler {

    public GameObject abilityUI;

    private float duration;

    private float[] durations = new float[] { 9, 10, 12, 12 };

    private PlayerController playerController;
    private AbilityController abilityController;

    private Regen regen;
    private Ethereality ethereality;

    // Use this for initialization
    void Start () {
        abilityController = GetComponent<AbilityController>();
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();

        regen = GetComponent<Regen>();
        ethereality = GetComponent<Ethereality>();
    }

    void Update()
    {
        if (playerController.PerkDuration == 0)
        {
            playerController.PlayerAnimator.SetBool("hasAvalon", false);
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        if(playerController.PerkDuration == 0 && abilityController.Charges > 0)
        {
            // This must come before the Activate calls. It sets PerkDuration, and the Effect
            // methods end at once if they see a timer that is not positive.
            setAttributes();
            regen.Activate();
            ethereality.Activate();
            Instantiate(abilityUI);
            abilityController.DecreaseCharge(1);
            playerController.PlayerAnimator.SetBool("hasAvalon", true);
        }
    }

    public void setAttributes()
    {
        // The level is read under the sibling AbilityController's key, so a saved level must be 0
        // to 3.
        duration = durations[DataManager.GetInt(abilityController.key+"-Level", 0)];

        // Regen uses level only when its own key is empty. Otherwise it reads its saved level.
        regen.level = abilityController.level;
        regen.setAtrributes();
        ethereality.setAtrributes();

        // These values replace the durations that setAtrributes just set from each component's own
        // tables.
        regen.duration = duration;
        ethereality.duration = duration;

        // Writing the timer here is also why OnPointerDown checks that it is 0 before calling
        // this.
        playerController.PerkDuration = duration;
    }

    
}
