/*
 * Drives the Menu scene through the session's click, ad and show commands, then checks both the
 * screen and the save file. Values are seeded through DataManager before the first Load so the
 * Menu finds them when it starts. Saved reads back what the game actually wrote to disk, while
 * DataManager.Get calls read memory. Restart first requires that no error was logged, then wipes
 * memory and reloads the Menu from the file alone, so a value survives it only if it was saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace MenuTests;

public class StartUpTests : GameTest
{
    /// <summary>
    /// Today's date shifted by offset days, formatted with the current culture as a stored
    /// CurrentDate expects; Day(-1) makes the next start a new day, Day(0) the same day.
    /// </summary>
    static string Day(int offset) => Convert.ToString(DateTime.Now.Date.AddDays(offset));

    [Fact]
    public void StartUpPostsBestsResetsDailyValuesAndUnlocksFirstLevel()
    {
        // Yesterday's date makes the start run its new-day work, and the values below are what
        // that work is expected to post, reset or award.
        DataManager.SetString("CurrentDate", Day(-1));
        DataManager.SetInt("AdViews", 0);
        DataManager.SetInt("DailyHighScore", 900);
        DataManager.SetInt("DailyHighestComboSurvival", 40);
        DataManager.SetInt("FarthestDistance", 1000);
        DataManager.SetInt("FireForm-Unlocked", 1);
        DataManager.SetInt("ResumeCost", 1200);
        // Restart reloads only from the save file, so every check after it sees what start-up
        // wrote, not just what was set in memory.
        Restart();
        // Each click prints its leaderboard or achievement listing; the three outputs are joined
        // into one string.
        string shown = Run("click ScoreLeaderboard", "click ComboLeaderboard", "click Achievements");
        Assert.Contains("leaderboard_score: 900", shown);
        Assert.Contains("leaderboard_combo: 40", shown);
        // The seeded values earn these four achievements at 100; bringer_of_bells must stay
        // absent, so an achievement whose condition is unmet is not posted.
        foreach (string id in new[] { "thou_shalt_not_speak", "breaker_of_silence", "mandragora", "scion_of_fire" })
            Assert.Contains("achievement_" + id + " 100", shown);
        Assert.DoesNotContain("bringer_of_bells", shown);
        // A new day refills ad views from 0 to 3.
        Assert.Contains("AdViews: 3", Screen());
        Assert.Equal(0, Saved("DailyHighScore"));
        Assert.Equal(0, Saved("DailyHighestComboSurvival"));
        // A new day also brings ResumeCost back from 1200 to 300.
        Assert.Equal(300, Saved("ResumeCost"));
        // A fresh save gets its first level unlocked in the file, and that level shows no lock
        // icon.
        Assert.Equal(1, Saved("World-0-Level-0-Unlocked"));
        Assert.Null(Session.Find("Lock-0-0"));
    }

    [Fact]
    public void SameDayKeepsDailyValuesAndPlayTimeAddsUp()
    {
        // Today's date skips the new-day reset, so AdViews and DailyHighScore keep their seeded
        // values.
        DataManager.SetString("CurrentDate", Day(0));
        DataManager.SetInt("AdViews", 1);
        DataManager.SetInt("DailyHighScore", 900);
        DataManager.SetFloat("TotalPlayTime", 10);
        // The two loads are 2 s apart, and that time is added to the stored 10: about 12, with a
        // small margin for frame timing.
        Load("Menu");
        Run("wait 2");
        Load("Menu");
        Assert.Contains("AdViews: 1", Screen());
        Assert.Equal(900, Saved("DailyHighScore"));
        Assert.InRange(DataManager.GetFloat("TotalPlayTime"), 12f, 12.1f);
    }
}

public class LevelSelectTests : GameTest
{
    [Fact]
    public void LockedLevelDoesNothingAndUnlockedLevelStartsItsRun()
    {
        // On a fresh save Level-0-1 is locked, so clicking it stays on Menu; Level-0-0 is open and
        // loads Game.
        Load("Menu");
        Run("click Level-0-1");
        Assert.Equal("Menu", UnityEngine.Host.CurrentScene);
        Run("click Level-0-0");
        Assert.Equal("Game", UnityEngine.Host.CurrentScene);
        // Picking a level stores GameMode 0 and the level's indexes before Game loads.
        Assert.Equal(0, Saved("GameMode"));
        Assert.Equal(0, Saved("Level"));
    }

    [Fact]
    public void LockShowsOnLockedLevelsSavedUnlockOpensOneAndSurvivalStartsMode1()
    {
        // Only World-1-Level-2 is unlocked by hand: its lock is hidden, while Lock-0-1 shows and
        // that level's text is faded below full alpha.
        DataManager.SetInt("World-1-Level-2-Unlocked", 1);
        Load("Menu");
        Assert.NotNull(Session.Find("Lock-0-1"));
        Assert.True(Live<UnityEngine.UI.Text>("LevelText-0-1").color.a < 1);
        Assert.Null(Session.Find("Lock-1-2"));
        Run("click Level-1-2");
        Assert.Equal("Game", Host.CurrentScene);
        // Object names read world then level, so Level-1-2 stores World 1 and Level 2.
        Assert.Equal((0, 1, 2), (Saved("GameMode"), Saved("World"), Saved("Level")));
        Load("Menu");
        // Survival stores mode 1 and sets World and Level back to 0, even after world 1 was
        // stored.
        Run("click Survival");
        Assert.Equal("Game", Host.CurrentScene);
        Assert.Equal((1, 0, 0), (Saved("GameMode"), Saved("World"), Saved("Level")));
    }
}

public class UpgradeTests : GameTest
{
    [Fact]
    public void BuyingSpendsCoinsAndRaisesLevels()
    {
        // FireForm must be unlocked to be bought; with 4300 coins and 100 left afterwards, the
        // four first prices add up to 4200.
        DataManager.SetInt("Coins", 4300);
        DataManager.SetInt("FireForm-Unlocked", 1);
        Load("Menu");
        Assert.Contains("Coins: 4300", Screen());
        Run("click Buy-PlayerLife", "click Buy-FireForm", "click Buy-Regen", "click Buy-Charge");
        string screen = Screen();
        // The Level-... lines show the saved level plus one: 1 in the file shows as 2. Charge is
        // saved as MaxCharge, which itself reads 2.
        foreach (string line in new[] { "Coins: 100", "Level-PlayerLife: 2", "Price-PlayerLife: 1000", "Level-FireForm: 2",
            "Price-FireForm: 1600", "Level-Regen: 2", "Price-Regen: 800", "Level-Charge: 2", "Price-Charge: 2500" })
            Assert.Contains(line, screen);
        Assert.Equal((100, 1, 1, 1, 2), (Saved("Coins"), Saved("PlayerLife-Level"), Saved("FireForm-Level"), Saved("Regen-Level"), Saved("MaxCharge")));
        // Buying PlayerLife also rewrites the float PlayerLife, 350 after one level.
        Assert.Equal(350f, DataManager.GetFloat("PlayerLife"));
    }

    [Fact]
    public void FullLevelLockedAbilityAndShortCoinsBuyNothing()
    {
        // A saved level of 3 shows as Level 4 and Fully Upgraded, EarthForm is locked, and 1000
        // coins are too few for Charge, so none of the three clicks spends anything.
        DataManager.SetInt("Coins", 1000);
        DataManager.SetInt("PlayerLife-Level", 3);
        Load("Menu");
        string screen = Screen();
        Assert.Contains("Price-PlayerLife: Fully Upgraded", screen);
        Assert.Contains("Price-EarthForm: Not yet Unlocked", screen);
        Run("click Buy-PlayerLife", "click Buy-EarthForm", "click Buy-Charge");
        screen = Screen();
        foreach (string line in new[] { "Coins: 1000", "Level-PlayerLife: 4", "Level-EarthForm: 1", "Level-Charge: 1" })
            Assert.Contains(line, screen);
        Assert.Equal(1000, Saved("Coins"));
    }
}

public class AbilityEquipTests : GameTest
{
    [Fact]
    public void AcceptEquipsOneAbilityAtATime()
    {
        // The third ability stays locked, so its status reads Not yet Unlocked.
        DataManager.SetInt("EarthForm-Unlocked", 1);
        DataManager.SetInt("WaterForm-Unlocked", 1);
        Load("Menu");
        Assert.Equal("Unequipped", Shown("AbilityStatus-0"));
        Assert.Equal("Not yet Unlocked", Shown("AbilityStatus-2"));
        // The prompt is titled with the ability's name, and the accept button reads EQUIP while
        // the ability is unequipped.
        Run("click Ability-0");
        Assert.Equal("Earth Form", Shown("PromptTitle"));
        Assert.Equal("EQUIP", Shown("AcceptText"));
        Run("click Accept");
        Assert.Equal("Equipped", Shown("AbilityStatus-0"));
        // Equipping Ability-1 unequips Ability-0 and closes the prompt. The file then holds 0 for
        // EarthForm-Status and 1 for WaterForm-Status, so Ability-0 is earth and Ability-1 water.
        Run("click Ability-1", "click Accept");
        Assert.Null(Session.Find("Prompt"));
        Assert.Equal("Unequipped", Shown("AbilityStatus-0"));
        Assert.Equal("Equipped", Shown("AbilityStatus-1"));
        Assert.Equal((0, 1), (Saved("EarthForm-Status"), Saved("WaterForm-Status")));
    }

    [Fact]
    public void DeclineKeepsStateUnequipClearsItAndLockedOpensNoPrompt()
    {
        DataManager.SetInt("EarthForm-Unlocked", 1);
        // Starting equipped makes the accept button read UNEQUIP. Decline closes the prompt with
        // no change; Accept clears the status.
        DataManager.SetInt("EarthForm-Status", 1);
        Load("Menu");
        Run("click Ability-0");
        Assert.Equal("UNEQUIP", Shown("AcceptText"));
        Run("click Decline");
        Assert.Null(Session.Find("Prompt"));
        Assert.Equal("Equipped", Shown("AbilityStatus-0"));
        Run("click Ability-0", "click Accept");
        Assert.Equal("Unequipped", Shown("AbilityStatus-0"));
        Assert.Equal(0, Saved("EarthForm-Status"));
        // Ability-2 is still locked here, so clicking it opens no prompt.
        Run("click Ability-2");
        Assert.Null(Session.Find("Prompt"));
    }
}

public class ControlLayoutTests : GameTest
{
    [Fact]
    public void AcceptedLayoutIsStoredAndIsTheOnlyOneInGame()
    {
        Load("Menu");
        // Layout indexes count from 0 and their names from 1, so Layout-1 is Control Layout 2.
        Run("click Layout-1");
        Assert.Equal("Control Layout 2", Shown("PromptTitle"));
        Assert.Equal("CHOOSE", Shown("AcceptText"));
        Run("click Accept");
        Assert.Equal("Control Layout 2 has been selected.", Shown("MessageText"));
        Run("click OK");
        Assert.Null(Session.Find("Message"));
        // EnabledLayout 1 is stored, and the Game scene then holds only the chosen layout's
        // object.
        Assert.Equal(1, Saved("EnabledLayout"));
        Run("click Level-0-0");
        Assert.NotNull(Session.Find("Layout-1"));
        Assert.Null(Session.Find("Layout-0"));
    }

    [Fact]
    public void CurrentLayoutOffersNoChoiceAndDeclineKeepsLayout()
    {
        Load("Menu");
        Run("click Layout-0");
        // The layout already in use (0 on a fresh save) opens a prompt without Accept, so Decline
        // is the only way out.
        Assert.Null(Session.Find("Accept"));
        Run("click Decline", "click Layout-1", "click Decline");
        Assert.Null(Session.Find("Prompt"));
        Assert.Null(Session.Find("Message"));
        Assert.Equal(0, Saved("EnabledLayout"));
    }
}

public class AdTests : GameTest
{
    [Fact]
    public void FinishedAdPaysCoinsAndUsesAView()
    {
        // GameTest makes every ad finish by default, so one ad pays 100 coins and drops AdViews
        // from 3 to 2.
        Load("Menu");
        Run("click WatchAd");
        Assert.Equal("Congratulations, you have earned 100 coins.", Shown("MessageText"));
        Assert.Equal("2", Shown("AdViews"));
        Assert.Equal("100", Shown("Coins"));
        Assert.Equal((2, 100), (Saved("AdViews"), Saved("Coins")));
    }

    [Fact]
    public void SkippedAndFailedAdsPayNothingAndNoViewsLeftShowsNoAd()
    {
        // Today's date prevents the new-day refill, so just one view is left.
        DataManager.SetString("CurrentDate", Convert.ToString(DateTime.Now.Date));
        DataManager.SetInt("AdViews", 1);
        Load("Menu");
        // The ad commands set how the next ad ends; skipped and failed ads neither pay nor use the
        // view.
        Run("ad skipped", "click WatchAd");
        Assert.Equal("The ad was skipped.", Shown("MessageText"));
        Run("click OK", "ad failed", "click WatchAd");
        Assert.StartsWith("Sorry, the add cannot be loaded.", Shown("MessageText"));
        Assert.Equal(("1", "0"), (Shown("AdViews"), Shown("Coins")));
        // The finished ad uses the last view, so the next click shows the no-views message; the
        // file ends at 0 views and 100 coins.
        Run("click OK", "ad finished", "click WatchAd", "click OK", "click WatchAd");
        Assert.Equal("Sorry, you have no ad views left.", Shown("MessageText"));
        Assert.Equal((0, 100), (Saved("AdViews"), Saved("Coins")));
    }
}

public class GooglePlayTests : GameTest
{
    [Fact]
    public void SignOutSignInBoardsAndAchievementsFollowTheAccount()
    {
        // The Menu starts signed in here, so SignIn is hidden and the board buttons print empty
        // boards and no achievements.
        Load("Menu");
        Assert.Null(Session.Find("SignIn"));
        string shown = Run("click ScoreLeaderboard", "click ComboLeaderboard", "click Achievements");
        Assert.Contains("Leaderboard leaderboard_score: 0", shown);
        Assert.Contains("Leaderboard leaderboard_combo: 0", shown);
        Assert.Contains("Achievements: none", shown);
        // Signing out swaps SignOut for SignIn and hides the board buttons; signing in swaps them
        // back.
        Run("click SignOut");
        Assert.NotNull(Session.Find("SignIn"));
        Assert.Null(Session.Find("ScoreLeaderboard"));
        Run("click SignIn");
        Assert.NotNull(Session.Find("SignOut"));
        Assert.Null(Session.Find("SignIn"));
    }

    [Fact]
    public void FailedSignInShowsMessageAndStaysSignedOut()
    {
        // Set before Load, so every sign-in in this test fails.
        PlayGamesPlatform.SignInFails = true;
        Load("Menu");
        Run("click SignIn");
        Assert.Equal("Sorry, there was a problem logging into Google Play Games", Shown("MessageText"));
        Assert.NotNull(Session.Find("SignIn"));
        Assert.Null(Session.Find("Achievements"));
    }
}

public class OptionsTests : GameTest
{
    [Fact]
    public void MuteTogglesStoredMuteAndVolume()
    {
        // A saved Mute of 1 means volume 0 and an enabled Muted image at start; each click flips
        // the stored flag, and unmuted volume is 0.5.
        DataManager.SetInt("Mute", 1);
        Load("Menu");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Live<UnityEngine.UI.Image>("Muted").enabled);
        Run("click Mute");
        Assert.Equal((0.5f, 0), (AudioListener.volume, Saved("Mute")));
        Assert.False(Live<UnityEngine.UI.Image>("Muted").enabled);
        Run("click Mute");
        Assert.Equal((0f, 1), (AudioListener.volume, Saved("Mute")));
    }

    [Fact]
    public void ClearDataWipesSavedValues()
    {
        // Clearing must zero coins, unlocks and ResumeCost in the file, not just on screen.
        DataManager.SetInt("Coins", 500);
        DataManager.SetInt("World-1-Level-0-Unlocked", 1);
        Load("Menu");
        Run("click ClearData");
        Assert.Equal("0", Shown("Coins"));
        Assert.Equal((0, 0, 0), (Saved("Coins"), Saved("World-1-Level-0-Unlocked"), Saved("ResumeCost")));
    }
}

public class SaveDataTests : GameTest
{
    /// <summary>
    /// A serializable type that none of the save's five dictionaries hold, used to give a correctly
    /// shaped save file a foreign value type.
    /// </summary>
    [Serializable]
    public class Foreign { public int coins = 5000; }

    /// <summary>
    /// Overwrites saves.ed in the test's save folder with any object graph, through
    /// BinaryFormatter, which SaveLoadManager then reads.
    /// </summary>
    static void Write(object root)
    {
        using FileStream stream = File.Create(Host.PersistentDataPath + "/saves.ed");
        new BinaryFormatter().Serialize(stream, root);
    }

    [Fact]
    public void ValuesSurviveRestart()
    {
        // PlayerLife costs 500 of the 1000 coins; the layout choice and mute are stored as well,
        // and Restart must bring all three back from the file.
        DataManager.SetInt("Coins", 1000);
        Load("Menu");
        Run("click Buy-PlayerLife", "click Layout-1", "click Accept", "click OK", "click Mute");
        Restart();
        Assert.Equal(("500", "2"), (Shown("Coins"), Shown("Level-PlayerLife")));
        Assert.Equal(0f, AudioListener.volume);
        Run("click Layout-1");
        // Layout 1 is now the current one, so its prompt offers no Accept.
        Assert.Null(Session.Find("Accept"));
    }

    [Fact]
    public void SaveFileHoldingOtherTypesIsRefused()
    {
        // A lone dictionary in place of the expected list is ignored at load, so the Menu shows 0
        // coins rather than 5000.
        Write(new Dictionary<string, int> { { "Coins", 5000 } });
        Load("Menu");
        Assert.Equal("0", Shown("Coins"));
        // A correctly shaped list whose fifth dictionary holds Foreign values makes Load throw
        // SerializationException, so the types inside are checked, not only the shape.
        Write(new List<object> { new Dictionary<string, int> { { "Coins", 5000 } }, new Dictionary<string, float>(),
            new Dictionary<string, string>(), new Dictionary<string, bool>(), new Dictionary<string, Foreign>() });
        Assert.Throws<SerializationException>(() => SaveLoadManager.Load());
    }
}

public class SingletonTests : GameTest
{
    [Fact]
    public void OneMusicObjectAcrossScenesAndMenuRemovesSingletonUI()
    {
        // The Menu removes any SingletonUI object; Music is found by name.
        Load("Menu");
        Assert.Null(Session.Find("SingletonUI"));
        MusicSingleton music = Live<MusicSingleton>("Music");
        Assert.NotNull(music);
        Run("click Level-0-0");
        Load("Menu");
        // After a trip to Game and back, Single fails if a second MusicSingleton was created, and
        // Same requires the original instance.
        Assert.Same(music, Host.SceneObjects.Select(o => o.GetComponent<MusicSingleton>()).Single(m => m != null));
    }
}
