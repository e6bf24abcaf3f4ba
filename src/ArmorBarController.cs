/*
 * Shows the player's armor as a bar that is visible only while armor is above zero. When armor
 * first becomes positive, Activate records that amount as full. The bar then shows the fraction
 * left, and all three images hide once armor drops to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorBarController : MonoBehaviour {

    public Image content;
    public Image BG;

    private float initialArmor;
    private float currentArmor;
    private PlayerController playerController;
    private bool isActivated = false;

    // Use this for initialization
    void Start () {
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update () {
        if (playerController.Armor > 0)
        {
            // Activate runs once per armor spell. A later rise in armor during the same spell does
            // not reset the full mark.
            if (!isActivated)
            {
                Activate();
            }
        }
        else
        {
            isActivated = false;
        }

        // Example: 120 armor on activation and 90 now gives a fill of 0.75. The clamp holds the
        // fill at 1 if armor rises above the recorded amount.
        currentArmor = Mathf.Clamp(playerController.Armor / initialArmor, 0, 1);
        content.fillAmount = currentArmor;

        GetComponent<Image>().enabled = isActivated;
        content.enabled = isActivated;
        BG.enabled = isActivated;
    }

    public void Activate()
    {
        isActivated = true;
        initialArmor = playerController.Armor;
    }
}
