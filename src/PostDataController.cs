/*
 * Static helpers that send scores and achievement progress to Google Play Games through Unity's
 * Social API and ignore each result callback. Leaderboard posts report the raw number. The boss
 * and ability helpers unlock one achievement for each elemental form whose unlocked flag is 1.
 * Enemy kills add to one of three incremental achievements chosen by type. Distance unlocks every
 * milestone at or below the distance reached. Only the enemy helper checks that a user is signed
 * in first.
 */
using UnityEngine;

public static class PostDataController
{
    public static void PostToScoreLeaderboard(int score)
    {
        // The success flag is discarded, so a failed post is neither retried nor surfaced.
        Social.ReportScore(score,GPGSIds.leaderboard_score,(bool success) => {
        });
    }

    public static void PostToComboLeaderboard(int combo)
    {
        Social.ReportScore(combo,GPGSIds.leaderboard_combo,(bool success) => {
        });
    }

    /// <summary>
    /// Each form is checked on its own, so one call can unlock up to three achievements.
    /// </summary>
    public static void AchievementBossDefeated()
    {
        if (DataManager.GetInt("EarthForm-Unlocked",0)==1)
        {
            // A progress of 100 marks a standard achievement as fully unlocked.
            Social.ReportProgress(GPGSIds.achievement_nightmare_eater,100,(bool success) => {
            });
        }
        if (DataManager.GetInt("WaterForm-Unlocked",0)==1)
        {
            Social.ReportProgress(GPGSIds.achievement_banshee,100,(bool success) => {
            });
        }
        if (DataManager.GetInt("FireForm-Unlocked",0)==1)
        {
            Social.ReportProgress(GPGSIds.achievement_mandragora,100,(bool success) => {
            });
        }
    }

    public static void AchievementEnemyDefeated(int type,int amountDefeated)
    {
        if (Social.localUser.authenticated)
        {
            // Types other than 0, 1 and 2 match no case and report nothing.
            switch(type)
            {
                case 0:
                    // Incremental achievement: amountDefeated is added as steps to the stored
                    // count rather than replacing it.
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_adept_huntsman, amountDefeated,
                    (bool success) => {
                    });
                break;

                case 1:
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_undying, amountDefeated,
                    (bool success) => {
                    });
                break;
                
                case 2:
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(GPGSIds.achievement_warrior_of_sand, amountDefeated,
                    (bool success) => {
                    });
                break;
            }
        }       
    }

    public static void AchievementAbility()
    {
        if (DataManager.GetInt("EarthForm-Unlocked",0)==1)
        {
            Social.ReportProgress(GPGSIds.achievement_catacomb_keeper,100,(bool success) => {
            });
        }
        if (DataManager.GetInt("WaterForm-Unlocked",0)==1)
        {
            Social.ReportProgress(GPGSIds.achievement_scion_of_water,100,(bool success) => {
            });
        }
        if (DataManager.GetInt("FireForm-Unlocked",0)==1)
        {
            Social.ReportProgress(GPGSIds.achievement_scion_of_fire,100,(bool success) => {
            });
        }
    }

    /// <summary>
    /// The checks do not exclude each other: distance 2500 passes the 500, 1000 and 2000 thresholds
    /// and reports all three.
    /// </summary>
    public static void AchievementDistance(int distance)
    {
        if (distance >= 500)
        {
            Social.ReportProgress(GPGSIds.achievement_thou_shalt_not_speak,100,(bool success) => {
            });
        }

        if (distance >= 1000)
        {
            Social.ReportProgress(GPGSIds.achievement_breaker_of_silence,100,(bool success) => {
            });
        }

        if (distance >= 2000)
        {
            Social.ReportProgress(GPGSIds.achievement_bringer_of_bells_and_books,100,(bool success) => {
            });
        }

        if (distance >= 4000)
        {
            Social.ReportProgress(GPGSIds.achievement_the_gyrfalcon,100,(bool success) => {
            });
        }

        if (distance >= 5000)
        {
            Social.ReportProgress(GPGSIds.achievement_the_bear,100,(bool success) => {
            });
        }

        if (distance >= 10000)
        {
            Social.ReportProgress(GPGSIds.achievement_breaker_of_silence,100,(bool success) => {
            });
        }

        if (distance >= 15000)
        {
            Social.ReportProgress(GPGSIds.achievement_sun_of_the_east,100,(bool success) => {
            });
        }
    }
}
