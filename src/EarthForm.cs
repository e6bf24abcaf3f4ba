/*
 * An ability button. When pressed with a charge available and armor below the level's cap, it
 * fills armor, spawns the ability UI and spends one charge through the AbilityController on the
 * same object. The cap comes from armorValues at the level saved under that controller's key.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EarthForm : MonoBehaviour, IPointerDownHandler {

    public GameObject abilityUI;

    private float[] armorValues = new float[] { 120, 150, 180, 210 };

    private float armor;
    private PlayerController playerController;
    private AbilityController abilityController;

    // Use this for initialization
    void Start () {
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        abilityController = GetComponent<AbilityController>();

        setAttributes();
    }

    public void OnPointerDown(PointerEventData data)
    {
        // The press does nothing when armor is already at or above the cap.
        if (abilityController.Charges > 0 && playerController.Armor < armor)
        {
            // Adding the full cap and then clamping always lands on the cap. Example: cap 150 and
            // armor 40 gives min(190, 150) = 150.
            playerController.Armor = Mathf.Clamp(playerController.Armor + armor, 0, armor);
            Instantiate(abilityUI);
            abilityController.DecreaseCharge(1);
        }
    }

    public void setAttributes()
    {
        // Start gets abilityController before calling this, because the key comes from it.
        armor = armorValues[DataManager.GetInt(abilityController.key + "-Level", 0)];
    }
}
