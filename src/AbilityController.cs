/*
 * Tracks how many charges an ability holds. Each new charge needs a further targetValue enemies
 * defeated, counted by GameController. The ability's level, the maximum number of charges and
 * whether the ability is shown all come from saved data. The form scripts check Charges and spend
 * charges through DecreaseCharge. The fill image shows how much of the current count is still left
 * to go.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilityController : MonoBehaviour {

    public Animator chargeAnimator;

    public int level;
    public Image content;
    public Text chargeText;
    public string key;
    public int[] targetValues;

    private float targetValue;
    private float chargeValue = 1.0f;

    private int charges;
    private int maxCharge;

    private float targetChargeValue;
    private bool hasSet = false;

    private GameController gameController;

    // Use this for initialization
    void Start () {
        gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();       

        maxCharge = DataManager.GetCurrentInt("MaxCharge", 1);

        level = DataManager.GetCurrentInt(key + "-Level", 0);

        // level indexes targetValues, so the saved level must be a valid index into the inspector
        // array.
        targetValue = targetValues[level];

        if (DataManager.GetCurrentInt(key + "-Status", 0) != 1)
        {
            gameObject.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {

        chargeAnimator.SetInteger("charges", charges);

        // While charges are full nothing below runs, so the fill and the text keep their last
        // values.
        if (charges < maxCharge) 
        {
            // The goal is fixed once per charge. hasSet is cleared when a charge is granted, so
            // the next frame sets a new goal from the current count.
            if (!hasSet)
            {
                setChargeValue();
            }

            // The charge is granted once the enemy count reaches the target, also when several
            // enemies fall in one frame and the count passes it.
            if (targetChargeValue - gameController.getEnemiesDefeated() <= 0)
            {
                hasSet = false;
                IncreaseCharge(1);
            }

            // Example: targetValue 10 is set when 5 enemies are defeated, giving a goal of 15. At
            // 12 defeated the fill is (15 - 12) / 10 = 0.3, so it empties as enemies fall.
            chargeValue = (targetChargeValue - gameController.getEnemiesDefeated())/targetValue;

            content.fillAmount = chargeValue;
            chargeText.text = charges.ToString();
        }
    }

    public void setChargeValue()
    {
        hasSet = true;
        targetChargeValue = gameController.getEnemiesDefeated() + targetValue;
    }

    public void IncreaseCharge(int increaseValue)
    {
        // The clamp keeps charges between 0 and maxCharge.
        charges = Mathf.Clamp(charges + increaseValue, 0, maxCharge);
    }

    public void DecreaseCharge(int decreaseValue)
    {
        charges = Mathf.Clamp(charges - decreaseValue, 0, maxCharge);
    }

    public int Charges
    {
        get
        {
            return charges;
        }

        set
        {
            // Unlike IncreaseCharge and DecreaseCharge, the setter stores the value without
            // clamping.
            charges = value;
        }
    }
}
