/*
 * Entry points for Google Play Games: signing in through Unity's Social API, signing out, and
 * opening the score leaderboard, combo leaderboard and achievements screens. If sign-in fails, it
 * spawns a copy of messageObject and hands it an error text through its MessageUIController.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

public class GooglePlayController : MonoBehaviour
{
    public GameObject messageObject;

    public void SignIn()
    {
        // Authenticate returns at once, and the callback runs later with the result. On success
        // nothing happens here.
        Social.localUser.Authenticate((bool success) =>{

            if (!success) {
                string message = "Sorry, there was a problem logging into Google Play Games";
                // The prefab must carry a MessageUIController, since the call below is made on
                // whatever GetComponent returns.
                GameObject tempMessageObject = Instantiate(messageObject);
                tempMessageObject.GetComponent<MessageUIController>().DisplayMessage(message);
            }

        });
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    public void ShowScoreLeaderboard()
    {
        // show leaderboard UI
        PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_score);
    }

    public void ShowComboLeaderboard()
    {
        // show leaderboard UI
        PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_combo);
    }

    public void ShowAchievements()
    {
        // show achievements UI
        Social.ShowAchievementsUI();
    }
}
