/*
 * End-to-end tests that play whole runs through text commands such as waiting, tapping, clicking
 * and pressing keys, then check what the screen shows and what was saved. EndTest adds shared
 * helpers to GameTest: waiting for a named object, starting a boss level with a large stored life,
 * hitting a boss only while its armour is down, and paging through dialog. The test classes cover
 * game over and paid resumes, level completion, survival mode, the three bosses, dialogs and cut
 * scenes, and pets. Tests seed saved values through StartRun's name and value pairs or DataManager
 * before playing, then read results back with Saved, Shown and Bar.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace EndTests;

/// <summary>
/// Each helper loop has a fixed step limit, so a game that never reaches the awaited state makes a
/// later assertion fail instead of hanging the test.
/// </summary>
public abstract class EndTest : GameTest
{
    // Waits until the object shows up (a boss comes after all its level's type 1-3 enemies).
    protected void WaitFor(string name, int seconds = 300)
    {
        // Steps one second at a time and stops early once Find returns the object; with the
        // default of 300 it gives up silently after 300 steps, leaving the caller's next lookup or
        // check to fail.
        for (int i = 0; i < seconds && Session.Find(name) == null; i++) Run("wait 1");
    }

    /// <summary>
    /// Stores a PlayerLife of 100000 so the run outlasts the enemies before the boss, starts level
    /// 4 of the given world with any extra saved pairs, waits for the boss object and a further 0.1
    /// s, then returns its live BossController.
    /// </summary>
    protected BossController Boss(string name, int world, params (string, int)[] saved)
    {
        DataManager.SetFloat("PlayerLife", 100000);
        StartRun(0, world, 4, saved);
        WaitFor(name);
        Run("wait 0.1");
        return Live<BossController>(name);
    }

    // Taps the boss while its armour is down until its life falls to the given share.
    protected void Hit(BossController boss, string name, float share)
    {
        // Stops after 300 steps, when the boss compares equal to null, or when life is at or below
        // share times the initial life; for example share 0.6 with an initial life of 1000 stops
        // at 600 or less, and share 0 keeps going until life reaches 0. While the armour is on it
        // only waits 0.1 s, since the boss tests show taps then leave the life bar full.
        for (int i = 0; i < 300 && boss != null && boss.life > share * boss.getInitialLife(); i++)
            Run(boss.IsArmorOn() ? "wait 0.1" : "tap " + name);
    }

    protected void Page(int taps)
    {
        // The 1.6 s wait comes before each click because the Next button is gone for a while after
        // a click; an immediate second click reports that nothing is named Next.
        for (int i = 0; i < taps; i++) Run("wait 1.6", "click Next");
    }
}

public class GameOverTests : EndTest
{
    // Steers into the coins ahead until the player falls.
    void ChaseCoinsUntilGameOver()
    {
        // Each step waits 0.3 s and reads the screen, taking the lane digit of the first coin
        // line. If that lane differs from the player's, one key press moves towards it: a lower
        // lane sends key up, a higher one key down, so a coin in lane 0 with the player in lane 1
        // gives key up. The 300-step limit bounds the run if the player never falls.
        for (int i = 0; i < 300 && Shown("GameOverContent") == null; i++)
        {
            Match coin = Regex.Match(Run("wait 0.3", "show"), @"Coins-\w+\(Clone\) lane (\d), \d");
            int lane = Live<PlayerController>("Player").getCurrentLane();
            // Subtracting '0' turns the single captured digit character into its number, for
            // example '2' into 2.
            if (coin.Success && coin.Groups[1].Value[0] - '0' != lane) Run(coin.Groups[1].Value[0] - '0' < lane ? "key up" : "key down");
        }
    }

    [Fact]
    public void GameOverShowsTheRunAndResumeBuysHalfLifeAfterACountdown()
    {
        // A stored life of 200, far below the 100000 used for boss runs, so the player falls
        // within the 60-second wait below.
        DataManager.SetFloat("PlayerLife", 200);
        StartRun(0, 1, 0, ("Coins", 1000));
        Until(() => Shown("GameOverContent") != null, 60, step: 1);
        // No enemy was tapped, so both the combo and the enemy count are 0.
        Assert.Matches(@"^New Highest Combo: 0\n\nDistance Traveled: \d+m\n\nCoins Collected: \d+\n\nEnemies Defeated: 0$", Shown("GameOverContent"));
        Assert.Equal("Cost: 300", Shown("ResumeCost"));
        // The distance label is hidden while the game-over panel is up.
        Assert.Null(Shown("Distance"));
        Run("click GameOverResume");
        Assert.Null(Shown("GameOverContent"));
        Assert.Equal("2", Shown("Countdown"));
        // The first resume costs 300: the 1000 coins drop to 700, and the saved cost doubles to
        // 600 for the next resume, which the second game-over panel shows.
        Assert.Equal(700, Saved("Coins"));
        Assert.Equal(600, Saved("ResumeCost"));
        Run("wait 3.2");
        // After the countdown the player is back at half life, shown as a bar of 0.50.
        Assert.Equal("0.50", Bar("LifeBar"));
        string distance = Shown("Distance");
        Run("wait 1");
        // The distance moving on after a second shows that the run has resumed.
        Assert.NotEqual(distance, Shown("Distance"));
        Until(() => Shown("GameOverContent") != null, 60, step: 1);
        Assert.Equal("Cost: 600", Shown("ResumeCost"));
        distance = Regex.Match(Shown("GameOverContent"), @"Distance Traveled: (\d+)").Groups[1].Value;
        Run("click Home");
        Assert.Equal("Menu", UnityEngine.Host.CurrentScene);
        // Going home stores the distance from the last game-over panel.
        Assert.Equal(int.Parse(distance), Saved("Distance"));
    }

    [Fact]
    public void ResumeWithTooFewCoinsDoesNothingAndStoringTwiceAddsOnlyNewCoins()
    {
        DataManager.SetFloat("PlayerLife", 200);
        StartRun(0, 1, 0, ("Coins", 100));
        ChaseCoinsUntilGameOver();
        int collected = int.Parse(Regex.Match(Shown("GameOverContent"), @"Coins Collected: (\d+)").Groups[1].Value);
        Assert.True(collected > 0);
        // With 100 coins against a cost of 300 the click changes nothing: the panel stays, and
        // neither coins nor cost are saved anew.
        Run("click GameOverResume");
        Assert.NotNull(Shown("GameOverContent"));
        Assert.Equal(100, Saved("Coins"));
        Assert.Equal(300, Saved("ResumeCost"));
        Run("quit");
        // Quitting stores the coins collected in the run on top of the 100 already saved.
        Assert.Equal(100 + collected, Saved("Coins"));
        Run("click Home");
        // Going home afterwards adds nothing more, so a run's coins are stored only once.
        Assert.Equal(100 + collected, Saved("Coins"));
    }
}

public class LevelEndTests : EndTest
{
    /// <summary>
    /// Reads the number after a label, such as 12 from "Coins Collected: 12".
    /// </summary>
    static int Figure(string text, string label) => int.Parse(Regex.Match(text, label + @": (\d+)").Groups[1].Value);

    [Fact]
    public void ClearedLevelShowsTheRunUnlocksTheNextLevelAndStoresStatistics()
    {
        DataManager.SetFloat("PlayerLife", 3000);
        StartRun(0, 1, 0, ("Coins", 50));
        for (int i = 0; i < 300 && Shown("GameFinishedContent") == null; i++)
            Run("wait 0.5", "tap Enemy-1-0", "tap Enemy-0-0");
        string shown = Shown("GameFinishedContent");
        Assert.StartsWith("You have completed the level!", shown);
        Assert.Equal(1, Saved("World-1-Level-1-Unlocked"));
        // Saved coins are the 50 seeded plus the coins collected plus the life reward, for example
        // 50 + 40 + 25 = 115.
        Assert.Equal(50 + Figure(shown, "Coins Collected") + Figure(shown, "Life Reward"), Saved("Coins"));
        Assert.Equal(Figure(shown, "Enemies Defeated"), Saved("EnemiesDefeated"));
        Assert.Equal(Figure(shown, "Distance Traveled"), Saved("Distance"));
        Assert.Equal(Figure(shown, "New Highest Combo"), Saved("HighestComboAdventure"));
        // A combo above 2 shows the repeated taps chained hits rather than landing one at a time.
        Assert.True(Saved("HighestComboAdventure") > 2);
    }
}

public class SurvivalTests : EndTest
{
    /// <summary>
    /// Reads the distance label, such as "480m", as the number 480.
    /// </summary>
    static int Distance() => int.Parse(Shown("Distance").TrimEnd('m'));

    /// <summary>
    /// Enumerable.First throws if none of the three world objects is found.
    /// </summary>
    static string World() => new[] { "World-0", "World-1", "World-2" }.First(w => Session.Find(w) != null);

    [Fact]
    public void SurvivalAddsEnemyTiersByDistanceAndAPortalLeadsToAnotherWorld()
    {
        DataManager.SetFloat("PlayerLife", 100000);
        StartRun(1, 0, 0, ("Worlds-Unlocked", 2));
        string world = World();
        var early = new System.Collections.Generic.HashSet<char>();
        var late = new System.Collections.Generic.HashSet<char>();
        var kinds = new System.Collections.Generic.HashSet<string>();
        string screen = "";
        // Reads the screen once a second, for at most 150 seconds, until a portal is listed.
        for (int i = 0; i < 150 && !screen.Contains("Portal-"); i++)
        {
            screen = Run("wait 1", "show");
            // Each enemy line gives two digits; the second is filed under early or late by whether
            // the shown distance is below 480 m, and the pair counts as one kind.
            foreach (Match m in Regex.Matches(screen, @"Enemies: Enemy-(\d)-(\d)"))
            {
                (Distance() < 480 ? early : late).Add(m.Groups[2].Value[0]);
                kinds.Add(m.Groups[1].Value + m.Groups[2].Value);
            }
        }
        // With two more worlds unlocked, every world's enemies come.
        Assert.Equal(12, kinds.Count);
        Assert.Equal(new[] { '0' }, early);
        // Before 480 m only second digit 0 appears; later all of 0 to 3 do.
        Assert.Equal("0123", string.Concat(late.OrderBy(c => c)));
        Match portal = Regex.Match(screen, @"Portal-(\d)\(Clone\) lane (\d)");
        Assert.NotEqual(world, "World-" + portal.Groups[1].Value);
        // Counts scene objects whose names match the obstacle, coin, power-up and enemy kinds, to
        // compare before and after the world change.
        Func<int> pooled = () => UnityEngine.Host.SceneObjects.Count(o => Regex.IsMatch(o.name, @"^(Enemy-\d-\d|Rock|Boulder|Crate|Coins|PowerUp-)"));
        int before = pooled();
        // The portal's lane picks the move: lane 0 sends key up, lane 1 only waits, lane 2 sends
        // key down.
        Run(new[] { "key up", "wait 0.1", "key down" }[int.Parse(portal.Groups[2].Value)]);
        Until(() => Session.Find("World-" + portal.Groups[1].Value) != null, 10);
        Assert.Null(Session.Find(world));
        // What lay in the old world went back to the pool rather than going with it.
        Assert.Equal(before, pooled());
    }

    [Fact]
    public void RushWavesComeOnlyPast3000()
    {
        DataManager.SetFloat("PlayerLife", 100000);
        StartRun(1, 0, 0);
        GameController game = Live<GameController>("GameController");
        for (int i = 0; i < 300 && !game.IsRushMode; i++) Run("wait 1");
        Assert.True(game.IsRushMode);
        Assert.InRange(Distance(), 3000, 9999);
    }

    [Fact]
    public void SurvivalGameOverStoresTheScoreAndBeatsOnlyTheBestsItPasses()
    {
        // The seeded all-time bests are set too high for this run to beat, while the daily bests
        // are not seeded, so only those should change.
        StartRun(1, 0, 0, ("HighScore", 1000000), ("HighestComboSurvival", 1000));
        for (int i = 0; i < 30; i++) Run("wait 1", "tap Enemy-0-0", "tap Enemy-1-0", "tap Enemy-2-0");
        Until(() => Shown("GameOverContent") != null, 120, step: 1);
        string shown = Shown("GameOverContent");
        // Groups 1 to 5 are score, distance reward, highest combo, distance and enemies defeated;
        // figures holds them from index 0 to 4.
        Match m = Regex.Match(shown, @"^Score: (\d+)\n\nDistance Reward: (\d+) added to score\n\nHighest Combo: (\d+)\n\nDistance Traveled: (\d+)m\n\nCoins Collected: \d+\n\nEnemies Defeated: (\d+)$");
        Assert.True(m.Success, shown);
        int[] figures = Enumerable.Range(1, 5).Select(g => int.Parse(m.Groups[g].Value)).ToArray();
        Assert.True(figures[0] > 0 && figures[2] > 1);
        Run("click Retry");
        // The stored score is the shown score plus the distance reward, for example 120 + 30 =
        // 150.
        Assert.Equal(figures[0] + figures[1], Saved("Score"));
        // The seeded bests stay, since the run's figures fall below them.
        Assert.Equal(1000000, Saved("HighScore"));
        Assert.Equal(figures[0] + figures[1], Saved("DailyHighScore"));
        Assert.Equal(1000, Saved("HighestComboSurvival"));
        Assert.Equal(figures[2], Saved("DailyHighestComboSurvival"));
        Assert.Equal(figures[3], Saved("FarthestDistance"));
        Assert.Equal(figures[4], Saved("HighestEnemiesDefeated"));
    }
}

public class BossTests : EndTest
{
    [Fact]
    public void EarthBossComesCyclesArmourAttacksAndFallsToFire()
    {
        BossController boss = Boss("EarthBoss", 0);
        Assert.Equal("Derethor, warlord of the earth realm, blocks the way!", Shown("IntroductionText"));
        // The distance label is hidden during the boss introduction.
        Assert.Null(Shown("Distance"));
        Run("wait 6");
        Assert.Null(Shown("IntroductionText"));
        Assert.Equal("1.00", Bar("BossLifeBar"));
        Assert.Contains("Boss: EarthBoss(Clone)", Screen());
        Assert.False(boss.IsArmorOn());
        // The boss's rock attacks show up as scene objects named from EarthBoss-Rock.
        Func<bool> rocks = () => UnityEngine.Host.SceneObjects.Any(o => o.name.StartsWith("EarthBoss-Rock"));
        Until(rocks, 5);
        Assert.True(rocks());
        Until(() => boss.IsArmorOn(), 6);
        // Taps while the armour is on leave the life bar full.
        Run("tap EarthBoss", "tap EarthBoss");
        Assert.Equal("1.00", Bar("BossLifeBar"));
        Until(() => !boss.IsArmorOn(), 3);
        Run("tap EarthBoss");
        // Once the armour drops, a single tap lowers the bar.
        Assert.NotEqual("1.00", Bar("BossLifeBar"));
        Hit(boss, "EarthBoss", 0);
        Run("wait 0.1");
        Assert.Equal("Ailow: Congratulations! You have defeated Derethor.", Shown("Dialog"));
        Assert.Null(Bar("BossLifeBar"));
        Assert.Equal(1, Saved("EarthForm-Unlocked"));
        Assert.Equal(1, Saved("BossKills"));
        // Twenty pages of dialog, then the level ends and the next world's first level is
        // unlocked.
        Page(20);
        Run("wait 8");
        Assert.StartsWith("You have completed the level!", Shown("GameFinishedContent"));
        Assert.Equal(1, Saved("World-1-Level-0-Unlocked"));
        Assert.Equal(1, Saved("Worlds-Unlocked"));
    }

    [Fact]
    public void BossGameOverShowsTripleCostAndASecondDefeatUnlocksNothingNew()
    {
        // Everything the first defeat unlocks is seeded, so a second defeat should add only a boss
        // kill.
        BossController boss = Boss("EarthBoss", 0, ("Coins", 1000), ("EarthForm-Unlocked", 1), ("BossKills", 1),
            ("World-1-Level-0-Unlocked", 1), ("Worlds-Unlocked", 1));
        Until(() => Shown("GameOverContent") != null, 120, step: 1);
        // A boss game over asks 900, three times the usual first cost of 300.
        Assert.Equal("Cost: 900", Shown("ResumeCost"));
        DataManager.SetInt("Coins", 500);
        Run("click GameOverResume");
        // With 500 coins the click changes neither coins nor cost.
        Assert.Equal((500, "Cost: 900"), (Saved("Coins"), Shown("ResumeCost")));
        DataManager.SetInt("Coins", 1000);
        Run("click GameOverResume");
        Assert.Equal(100, Saved("Coins"));
        // Paying 900 from 1000 leaves 100, and the saved cost becomes 600, the same as after an
        // ordinary first resume.
        Assert.Equal(600, Saved("ResumeCost"));
        Run("wait 3.2");
        Hit(boss, "EarthBoss", 0);
        Run("wait 0.1");
        // No dialog follows a second defeat, and Worlds-Unlocked stays at 1.
        Assert.Null(Shown("Dialog"));
        Assert.Equal(2, Saved("BossKills"));
        Run("wait 5");
        Assert.StartsWith("You have completed the level!", Shown("GameFinishedContent"));
        Assert.Equal(1, Saved("Worlds-Unlocked"));
    }

    [Fact]
    public void WaterBossShrugsOffFireHidesRegeneratesAndChainsItsPanelToCutScene8()
    {
        BossController boss = Boss("WaterBoss", 1, ("Worlds-Unlocked", 1));
        Run("wait 6", "key 1");
        Until(() => !boss.IsArmorOn(), 6);
        // After key 1, two taps leave the boss's bar full; after key 2, hits land.
        Run("tap WaterBoss", "tap WaterBoss");
        Assert.Equal("1.00", Bar("BossLifeBar"));
        Run("key 2");
        Hit(boss, "WaterBoss", 0.6f);
        Until(() => Session.Find("WaterBoss-Deform") != null, 20);
        string hidden = Bar("BossLifeBar");
        Run("tap WaterBoss", "wait 2");
        // The bar rises over 2 s despite a tap, so the hidden boss regains life; parsing with
        // InvariantCulture reads "0.55" the same in any locale.
        Assert.True(float.Parse(Bar("BossLifeBar"), System.Globalization.CultureInfo.InvariantCulture) > float.Parse(hidden, System.Globalization.CultureInfo.InvariantCulture));
        WaitFor("WaterBoss-IceShard", 3);
        GameObject shard = Session.Find("WaterBoss-IceShard");
        Run("key 1", "tap WaterBoss-IceShard");
        // The tapped shard leaves the scene and an ObstacleDestroy-Ice object appears.
        Assert.DoesNotContain(shard, UnityEngine.Host.SceneObjects);
        Assert.NotNull(Session.Find("ObstacleDestroy-Ice"));
        // Waits for the boss to return before the final hits.
        Until(() => boss.IsActivated(), 8);
        Run("key 2");
        Hit(boss, "WaterBoss", 0);
        Run("wait 0.1");
        Assert.Equal("You have defeated Brees and gained the Water Form ability!", Shown("UnlockText"));
        Assert.Equal(1, Saved("WaterForm-Unlocked"));
        // Continue moves from the unlock text to the next dialog.
        Run("click Continue");
        Assert.Equal("Brees: Mwahahaha, I have trapped you in Ice", Shown("Dialog"));
        Page(12);
        Run("wait 7");
        Assert.StartsWith("You have completed the level!", Shown("GameFinishedContent"));
        Assert.Equal(1, Saved("World-2-Level-0-Unlocked"));
        Assert.Equal(2, Saved("Worlds-Unlocked"));
    }

    [Fact]
    public void FireBossKeepsThePickedAttackSoAtFullLifeItsStreamComesByItsChance()
    {
        Boss("FireBoss", 2, ("Worlds-Unlocked", 2));
        var attacks = new System.Collections.Generic.HashSet<GameObject>();
        // The third argument adds every fireball and flame-stream object present to the set; being
        // a HashSet, an attack seen on several calls counts once.
        Assert.True(Until(() => attacks.Count >= 15, 120, () => attacks.UnionWith(UnityEngine.Host.SceneObjects.Where(o => o.name.StartsWith("FireBoss-Fireball") || o.name.StartsWith("FireBoss-FlameStream")))));
        // With at least 15 attacks, a chance of 0.3 expects about 4.5 streams and a coin toss
        // about 7.5, so at most 6 tells them apart.
        Assert.InRange(attacks.Count(o => o.name.StartsWith("FireBoss-FlameStream")), 1, 6);   // a chance of 0.3, not a coin toss
    }

    [Fact]
    public void FireBossStreamsFlamesAddsItsInfernoAndChainsCutScenes11And12()
    {
        BossController boss = Boss("FireBoss", 2, ("Worlds-Unlocked", 2));
        Run("wait 6", "key 3");
        // After key 3 the boss keeps three flame objects in the scene.
        Until(() => UnityEngine.Host.SceneObjects.Count(o => o.name == "FireBoss-Flame(Clone)") == 3, 15);
        Assert.Null(Session.Find("FireBoss-Inferno"));
        Hit(boss, "FireBoss", 0.55f);
        // The inferno appears only once the boss's life has fallen to 55 per cent.
        Until(() => Session.Find("FireBoss-Inferno") != null, 20);
        Assert.NotNull(Session.Find("FireBoss-Inferno"));
        Hit(boss, "FireBoss", 0);
        Run("wait 0.1");
        Assert.Equal("You have defeated the dragon and gained the Fire Form ability!", Shown("UnlockText"));
        Run("click Continue");
        Assert.Equal("Aegon: whaa..whaaa...what?", Shown("Dialog"));
        Page(19);
        Run("wait 1.7");
        // After 19 pages and a short wait the second cut scene begins with its own first line.
        Assert.Equal("Aegon successfully returns to Earth.", Shown("Dialog"));
        Page(11);
        Run("wait 8");
        Assert.StartsWith("You have completed the level!", Shown("GameFinishedContent"));
        Assert.Equal(2, Saved("Worlds-Unlocked"));
    }
}

public class DialogTests : EndTest
{
    [Fact]
    public void DialogPagesByTapsHoldsTheRunAndHandsItBack()
    {
        // Level 2 of world 2 opens with a dialog.
        StartRun(0, 2, 2);
        Run("wait 1");
        Assert.Equal("Aegon: Huh? Where is Ailow?", Shown("Dialog"));
        // The distance stays at 0m while the dialog is shown, so the run is held.
        Assert.Equal("0m", Shown("Distance"));
        Run("click Next");
        // A second click straight after the first finds no Next button.
        Assert.Contains("Nothing named Next", Run("click Next"));
        Assert.Equal("Aegon: Hmmm, maybe the little critter just took a rest.", Shown("Dialog"));
        Page(2);
        Run("wait 0.1");
        Assert.Null(Shown("Dialog"));
        // After the last page the dialog closes and a countdown starts at 2 before the run goes
        // on.
        Assert.Equal("2", Shown("Countdown"));
        Run("wait 4");
        Assert.NotEqual("0m", Shown("Distance"));
    }

    [Fact]
    public void PowerUpLessonWaitsUntilAPowerUpIsTaken()
    {
        StartRun(0, 0, 1);
        Run("wait 0.1");
        Assert.Equal("Ailow: Hey there again.", Shown("Dialog"));
        Page(7);
        Assert.Equal("Ailow: Yeah, they will! Please select a power-up.", Shown("Dialog"));
        // The last lesson page has no Next button; it waits for the power-up.
        Assert.Contains("Nothing named Next", Run("wait 1.6", "click Next"));
        Assert.Contains("PowerUp-Ethereality(Clone) lane 1", Screen());
        // The power-up lies in the player's lane, so waiting alone picks it up.
        Until(() => Shown("PowerUpUI-Ethereality") != null, 10);
        Assert.Equal("Ethereality active", Shown("PowerUpUI-Ethereality"));
        // Taking it moves the dialog on by itself to the duration-bar page.
        Assert.Equal("Ailow: This bar is the duration bar. It indicates the duration of your power-up.", Shown("Dialog"));
        Page(3);
        Run("wait 3.2");
        Assert.Null(Shown("Dialog"));
        Assert.NotNull(Bar("DurationBar"));
    }

    [Fact]
    public void OpeningDialogsChainAndCutScene3WaitsForItsEnemiesAndBothHits()
    {
        StartRun(0, 0, 0);
        Run("wait 0.1");
        Assert.Equal("This is Drayi. It was once a wasteland, a city enveloped by darkness.", Shown("Dialog"));
        Run("click Next", "click Next");
        Assert.Equal("However, it outstandingly evolved within the span of 5 years.", Shown("Dialog"));
        Page(20);
        Run("wait 2");
        Assert.Equal("After spending 3 years in Ravec, Aegon was being called the hero of the people.", Shown("Dialog"));
        Page(18);
        Run("wait 2.1");
        Assert.Equal("Aegon: Where am I?", Shown("Dialog"));
        // No enemies are shown until the later pages of this dialog.
        Assert.DoesNotContain("Earthling", Screen());
        Page(12);
        Assert.Equal(3, Regex.Matches(Screen(), @"Enemies: Earthling-\d lane").Count);
        Page(6);
        // The dialog waits with no Next button until the three enemies are tapped.
        Assert.Contains("Nothing named Next", Run("wait 1.6", "click Next"));
        Run("tap Earthling-1", "tap Earthling-2", "tap Earthling-3");
        Page(1);
        Assert.Equal("Ailow: Phew, thank you so much!", Shown("Dialog"));
        // On each of the two rounds the Next button vanishes after the pages and returns only once
        // the player has been hit, within 15 seconds.
        for (int hit = 0; hit < 2; hit++)
        {
            Page(hit == 0 ? 2 : 1);
            Run("wait 1.6");
            Assert.Null(Session.Find("Next"));
            Until(() => Session.Find("Next") != null, 15);
        }
        // Two hits leave a life of 240.
        Assert.Equal(240, Live<PlayerController>("Player").getPlayerLife());
        Page(8);
        Run("wait 3.5");
        Assert.Null(Shown("Dialog"));
        Assert.Equal("1.00", Bar("LifeBar"));
        Assert.Equal("90", Shown("Score"));
    }
}

public class PetTests : EndTest
{
    [Fact]
    public void SelectedUnlockedPetRunsWithThePlayer()
    {
        StartRun(0, 1, 0, ("Pet-Selected", 1), ("Pet-1-Unlocked", 1));
        Run("wait 0.1");
        // The selected and unlocked pet is a child of the player's transform.
        Assert.Equal("Player", Session.Find("Pet-1").transform.parent.name);
    }

    [Fact]
    public void LockedPetStaysHomeButWorld2EarlyLevelsBringPet1()
    {
        StartRun(0, 1, 0, ("Pet-Selected", 1));
        Run("wait 0.1");
        // A selected pet that is not unlocked is not created.
        Assert.Null(Session.Find("Pet-1"));
        StartRun(0, 2, 1, ("Pet-Selected", 0));
        Run("wait 0.1");
        // Level 1 of world 2 brings Pet-1 along although pet 0 is selected and pet 1 was never
        // unlocked.
        Assert.Equal("Player", Session.Find("Pet-1").transform.parent.name);
    }
}
