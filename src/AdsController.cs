/*
 * Runs a rewarded ad from a limited stock of views kept in DataManager under "AdViews".
 * ShowRewardAd refuses when no views remain. Otherwise OpenAd waits each frame until the ad zone
 * is ready and shows it, and HandleShowResult reports the outcome through a spawned message
 * object. Only a finished ad uses up a view and adds coinReward to "Coins".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsController : MonoBehaviour
{

    public string zoneId;
    public GameObject messageObject;
    public int coinReward;

    public void ShowRewardAd()
    {
        if(DataManager.GetInt("AdViews", 0) > 0)
        {
            StartCoroutine(OpenAd());
        }
        else
        {
            ShowMessage("Sorry, you have no ad views left.");
        }
    }
    
    public IEnumerator OpenAd()
    {
        // Polls once per frame, with no time limit, until the zone reports ready.
        while (!Advertisement.IsReady(zoneId))
        {
            yield return 0;
        }

        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show(zoneId, options);
    }

    void HandleShowResult(ShowResult result)
    {
        switch(result)
        {
            case ShowResult.Finished:
                // E.g. 3 views and 100 coins with a coinReward of 50 become 2 views and 150 coins.
                DataManager.SetInt("AdViews", DataManager.GetInt("AdViews", 0) - 1);
                DataManager.SetInt("Coins", DataManager.GetInt("Coins", 0) + coinReward);
                ShowMessage("Congratulations, you have earned " + coinReward + " coins.");
                break;
            case ShowResult.Skipped:
                ShowMessage("The ad was skipped.");
                break;
            case ShowResult.Failed:
                ShowMessage("Sorry, the add cannot be loaded. Please check your internet connection.");
                break;
        }
    }

    void ShowMessage(string message)
    {
        var temporaryGameObject = Instantiate(messageObject);
        temporaryGameObject.GetComponent<MessageUIController>().DisplayMessage(message);
    }
}
