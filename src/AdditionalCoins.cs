/*
 * When a collider whose name contains the additional-coins power-up name enters, adds a
 * level-based coin bonus through GameController. It then asks the pickup's PerksController to show
 * its UI and to return the pickup to the pool or destroy it.
 */
using UnityEngine;

public class AdditionalCoins : MonoBehaviour {

    public int coins;
    public int level;

    private GameController gameController;

    public string key = string.Empty;

    /// <summary>
    /// Bonus by level, so the level must be 0 to 3.
    /// </summary>
    private int[] coinValues = new int[] { 200, 300, 400, 500 } ;

    // Use this for initialization
    void Start () {
        gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        setAttributes();
    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.name.Contains("PowerUp-AdditionalCoins"))
        {
            AddCoins();
            other.GetComponent<PerksController>().InstantiateUI();
            other.GetComponent<PerksController>().Repool();
        }
    }

    public void AddCoins()
    {
        gameController.IncreaseCoins(coins);
    }

    public void setAttributes()
    {
        // With a key set, the level is read from saved data under key + "-Level". Otherwise the
        // inspector level is used. Example: a saved level of 2 gives 400 coins.
        if (!key.Equals(string.Empty))
        {
            coins = coinValues[DataManager.GetInt(key+"-Level", 0)];
        }
        else
        {
            coins = coinValues[level];
        }
    }

    
}
