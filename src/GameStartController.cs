/*
 * Runs startup work once, in Awake. It loads saved data, starts Google Play Games sign-in, and
 * posts stored bests and achievements if a user is already signed in. It then runs
 * DateController's date and play-time checks and writes a fixed resume cost and the first level's
 * unlock flag. The posts depend on LoadValues having run first.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class GameStartController : MonoBehaviour
{
    DateController dateController = new DateController();
    private void Awake()
    {
        // Reads the saved values first: the posts below read them from memory.
        DataManager.LoadValues();
        InitializeGooglePlayGames();
        PostToGooglePlayServices();

        Input.multiTouchEnabled = true;

        dateController.DateChecker();
        dateController.TotalPlayTimeChecker();

        // Set on every launch, whatever value was saved before.
        DataManager.SetInt("ResumeCost", 300);

        // World 0, level 0 is marked unlocked on every start, so the first level is always
        // playable.
        DataManager.SetInt("World-0-Level-0-Unlocked", 1);
    }

    private void InitializeGooglePlayGames(){
        // Configuration, activation and sign-in are attempted only when no user is signed in yet.
        if (!Social.localUser.authenticated)
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();

            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();
            // The callback ignores the result, so a sign-in that finishes later posts nothing from
            // here.
            Social.localUser.Authenticate((bool success) =>
            {
                return;
            });
        }
    }

    private void PostToGooglePlayServices()
    {
        // Each read falls back to 0 when DataManager has no stored value.
        if (Social.localUser.authenticated)
        {
            PostDataController.AchievementDistance(DataManager.GetCurrentInt("FarthestDistance", 0));
            PostDataController.PostToScoreLeaderboard(DataManager.GetCurrentInt("DailyHighScore", 0));
            PostDataController.PostToComboLeaderboard(DataManager.GetCurrentInt("DailyHighestComboSurvival", 0));
            PostDataController.AchievementBossDefeated();
            PostDataController.AchievementAbility();
        }
    }
}
