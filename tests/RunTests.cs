/*
 * Plays the Game scene in small time steps through the session's wait, key, tap and click commands
 * and checks the run's rules on screen, in live components and in the save file. RunTest reads
 * positions off the road: Ahead gives distance in front of the player, and Road lists the active
 * clones near it. Nearest, Await, Meet, Dodge, Drop and Shun build on these to steer the player
 * into or away from things. Tests seed life and unlocks through Play or StartRun, then loop with
 * Until under a step size and time limit until the thing they want turns up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace RunTests;

// Plays adventure runs of the Game scene: what spawns, taps, collisions, coins, perks, abilities.
public abstract class RunTest : GameTest
{
    /// <summary>
    /// Looked up by name on every use, so they follow whichever objects the current scene holds.
    /// </summary>
    protected static GameController Game => Live<GameController>("GameController");
    protected static PlayerController Player => Live<PlayerController>("Player");

    // An adventure run of that world and level, with the player's life as saved by the upgrades.
    protected void Play(int world, int level, float life = 300, params (string, int)[] saved)
    {
        // Set before StartRun so the Game scene reads this life; large values keep long tests from
        // dying mid-run.
        DataManager.SetFloat("PlayerLife", life);
        StartRun(0, world, level, saved);
    }

    /// <summary>
    /// Player z minus the thing's z, so the road runs towards negative z and a positive value means
    /// in front: player at -10 and rock at -15 gives 5.
    /// </summary>
    protected static float Ahead(GameObject g) => Session.Find("Player").transform.position.z - g.transform.position.z;
    protected static int Lane(GameObject g) => g.GetComponent<LaneController>().getCurrentLane();
    /// <summary>
    /// Only active clones count, which leaves out pooled items and scene templates; anything up to
    /// 2 behind is kept, so a thing just passed is still seen.
    /// </summary>
    protected static IEnumerable<GameObject> Road(string prefix) => Host.SceneObjects.Where(g =>
        g.activeInHierarchy && g.name.StartsWith(prefix) && g.name.EndsWith("(Clone)") && Ahead(g) > -2);
    // The nearest of those things (of that tag) at least 3 ahead with no power-up before it in its lane.
    protected static GameObject Nearest(string prefix, string tag = null) => Road(prefix).Where(g => (tag == null || g.CompareTag(tag))
        && Ahead(g) > 3 && !Road("PowerUp-").Any(p => p != g && Lane(p) == Lane(g) && Ahead(p) < Ahead(g))).OrderBy(Ahead).FirstOrDefault();
    /// <summary>
    /// The tag check drops clones whose names start with Enemy- but are not tagged Enemy.
    /// </summary>
    protected static IEnumerable<GameObject> Enemies() => Road("Enemy-").Where(e => e.CompareTag("Enemy"));

    /// <summary>
    /// One key press per lane, up lowering the index and down raising it; the lane is read again
    /// after every press.
    /// </summary>
    protected void MoveTo(int lane)
    {
        while (Player.getCurrentLane() > lane) Run("key up");
        while (Player.getCurrentLane() < lane) Run("key down");
    }

    // Taps the enemies on the road that the player's element (or fire form) hits, away from crates.
    protected void TapEnemies()
    {
        // Names are stripped of (Clone) for the tap command and deduplicated, so each name is
        // tapped at most once per call.
        foreach (string name in Enemies().Select(e => e.name.Replace("(Clone)", "")).Distinct().ToList())
        {
            GameObject e = Session.Find(name);
            // Only enemies ahead are tapped, and only those the current element or fire form can
            // hit; any within 2 of a crate in the same lane are skipped, so the tap is not made
            // next to a crate.
            if (Ahead(e) > 0 && (Player.HasFireForm || e.GetComponent<EnemyController>().weaknessElement == Player.getCurrentElement())
                && !Road("Crate-").Any(c => Lane(c) == Lane(e) && Math.Abs(Ahead(c) - Ahead(e)) < 2))
                Run("tap " + name);
        }
    }

    // Taps the enemies and keeps to the lane whose nearest obstacle or power-up is farthest.
    protected void Dodge()
    {
        TapEnemies();
        // free(l) is how far ahead the nearest obstacle or power-up in lane l is, or 99 when the
        // lane is clear.
        Func<int, float> free = l => Road("").Where(g => (g.CompareTag("Obstacle") || g.name.StartsWith("PowerUp-")) && Lane(g) == l && Ahead(g) > -1)
            .Select(Ahead).DefaultIfEmpty(99).Min();
        // Moves once something is under 5 ahead in the player's lane, to the lane with the largest
        // free distance; OrderBy is stable, so ties go to the lowest lane.
        if (free(Player.getCurrentLane()) < 5) MoveTo(Enumerable.Range(0, 3).OrderBy(l => -free(l)).First());
    }

    /// <summary>
    /// count is the run's total of defeated enemies, not a number of new kills.
    /// </summary>
    protected void Kill(int count, float seconds = 60) => Assert.True(Until(() => Game.getEnemiesDefeated() >= count, seconds, TapEnemies));

    // Waits for the first of those things to come within reach, in any lane.
    protected GameObject Await(string prefix, float seconds = 40, Action each = null, string tag = null)
    {
        GameObject thing = null;
        // The lambda keeps what Nearest returned, so the thing found by the last check is returned
        // without a second search.
        Assert.True(Until(() => (thing = Nearest(prefix, tag)) != null, seconds, each));
        return thing;
    }

    // Moves into the thing's lane (unless told not to) and lets it come; returns how much the value
    // (by default the life lost) changed in the frame it went (or came back to the road).
    protected float Meet(GameObject thing, Func<float> value = null, bool inLane = true)
    {
        // By default the value is minus the life, so a rise means life lost: 300 before and 260
        // after gives 40.
        value ??= () => -Player.getPlayerLife();
        if (inLane) MoveTo(Lane(thing));
        float before = value(), ahead = Ahead(thing);
        // Stops once the thing is destroyed or inactive, or jumps more than 1 farther ahead than
        // in the last step (as when it is placed again up the road), or after 500 steps of 0.02 s.
        for (int i = 0; i < 500 && thing && thing.activeInHierarchy && Ahead(thing) <= ahead + 1; i++)
        {
            // Read right before each step, so the result is the change in the step where the thing
            // left, not over the whole approach.
            before = value();
            ahead = Ahead(thing);
            Run("wait 0.02");
        }
        return value() - before;
    }

    // Taps the world's crates with fire, out of the way of other power-ups, until a power-up comes
    // within reach; null if none does in time.
    protected GameObject Drop(int world, float seconds)
    {
        GameObject pickup = null;
        // Each step first moves out of a lane with a close power-up, so earlier drops are not
        // picked up by accident, then taps this world's crate if one is active.
        Until(() => (pickup = Nearest("PowerUp-")) != null, seconds, () =>
        {
            Shun();
            if (Session.Find("Crate-" + world) != null) Run("tap Crate-" + world);
        });
        return pickup;
    }

    // Steps out of a lane where a power-up is about to be picked up.
    protected void Shun()
    {
        // A lane counts as taken while a power-up in it is between 1 behind and 8 ahead.
        Func<int, bool> taken = l => Road("PowerUp-").Any(p => Lane(p) == l && Ahead(p) > -1 && Ahead(p) < 8);
        // FirstOrDefault gives 0 when every lane is taken, so the player then heads for lane 0.
        if (taken(Player.getCurrentLane())) MoveTo(Enumerable.Range(0, 3).FirstOrDefault(l => !taken(l)));
    }
}

public class LevelRunTests : RunTest
{
    [Fact]
    public void AdventureLevelSpawnsItsWavesAndTheHudFollows()
    {
        // World 1, level 0; thirty half-second steps, each followed by a screen dump, and all the
        // dumps are joined for the checks below.
        StartRun(0, 1, 0);
        Transform player = Session.Find("Player").transform;
        string screen = "";
        for (int i = 0; i < 30; i++) screen += Run("wait 0.5", "show");
        // The Distance text is the distance run times 5, rounded and truncated: z -20.13 gives
        // 100.65, shown as 100m.
        Assert.Equal((int)Math.Round(-player.position.z * 5, 2) + "m", Shown("Distance"));
        Assert.Matches("Enemies: Enemy-1-0", screen);
        // This level only brings world 1's first enemy type and world 1's obstacles.
        Assert.DoesNotMatch("Enemy-.-[123]", screen);
        Assert.Matches("WorldObjects: (Rock|Boulder|Crate)-1", screen);
        Assert.DoesNotMatch("(Rock|Boulder|Crate)-[02]", screen);
        Assert.Contains("WorldObjects: Coins-", screen);
        Assert.InRange(float.Parse(Bar("ProgressBar")), 0.1f, 0.99f);
        Assert.NotNull(Bar("LifeBar"));
        // The player sits between 20% and 30% of the viewport's width.
        Assert.InRange(Camera.main.WorldToViewportPoint(player.position).x, 0.2f, 0.3f);
    }

    [Fact]
    public void LevelTablesSpendTheEnemyBudgetByTypeAndTheProgressBarFalls()
    {
        Play(1, 2, 5000);
        // Target at the start is the enemy budget; an enemy is counted as spawned in the step it
        // first shows up more than 20 ahead.
        int start = Game.Target(), spawned = 0;
        var live = new HashSet<GameObject>();
        var types = new HashSet<int>();
        for (int i = 0; i < 300; i++)
        {
            Run("wait 0.1");
            var now = Enemies().ToList();
            spawned += now.Count(e => !live.Contains(e) && Ahead(e) > 20);
            // live keeps only the previous step's far enemies, so each far enemy adds to spawned
            // only once while it stays far.
            live = new HashSet<GameObject>(now.Where(e => Ahead(e) > 20));
            foreach (var e in now) types.Add(e.GetComponent<EnemyController>().type);
        }
        Assert.Equal(new[] { 0, 1, 2 }, types.OrderBy(t => t));
        // Each spawn uses one of the budget, and the progress bar shows what is left as a
        // fraction: 12 of 40 left shows 0.30.
        Assert.Equal(start - spawned, Game.Target());
        Assert.Equal(((float)Game.Target() / start).ToString("0.00"), Bar("ProgressBar"));
    }

    [Fact]
    public void PoolHandsARepooledEnemyOutAgain()
    {
        StartRun(0, 1, 0);
        Assert.True(Until(() => Session.Find("Enemy-1-0") != null));
        GameObject first = Session.Find("Enemy-1-0");
        // A killed enemy goes inactive under ObjectPooler, and the same object later comes back
        // active under Enemies.
        Run("tap Enemy-1-0");
        Assert.False(first.activeSelf);
        Assert.Equal("ObjectPooler", first.transform.parent.name);
        Assert.True(Until(() => first.activeSelf));
        Assert.Equal("Enemies", first.transform.parent.name);
    }
}

public class MovementTests : RunTest
{
    [Fact]
    public void KeysAndButtonsMoveLanesAndChooseUnlockedElements()
    {
        StartRun(0, 1, 0);
        Transform player = Session.Find("Player").transform;
        // Lane 0 is at x 2 and lane 2 at x -2; key up and the Down button move one lane each, and
        // a press past the edge changes nothing.
        Run("key up", "wait 0.5");
        Assert.Equal(0, Player.getCurrentLane());
        Assert.Equal(2, player.position.x, 2);
        Run("key up", "click Down", "click Down", "wait 0.5");
        Assert.Equal(2, Player.getCurrentLane());
        Assert.Equal(-2, player.position.x, 2);
        // Key 2 picks element 1 and the Fire button element 0. Earth is not unlocked on a fresh
        // save, so key 3 and the Earth button leave the element alone, and its button shows at
        // half alpha.
        Run("key 2");
        Assert.Equal(1, Player.getCurrentElement());
        Run("click Fire");
        Assert.Equal(0, Player.getCurrentElement());
        Run("key 3", "click Earth");
        Assert.Equal(0, Player.getCurrentElement());
        Assert.Equal(0.5f, Session.Find("Earth").GetComponent<UnityEngine.UI.Image>().color.a);
    }
}

public class TapTests : RunTest
{
    [Fact]
    public void TappingAnEnemyOfItsWeaknessKillsItAndScores()
    {
        StartRun(0, 1, 0);
        Assert.True(Until(() => Session.Find("Enemy-1-0") != null));
        // One kill with the starting element: 30 points, a combo of 1 and a multiplier of 1.05.
        Run("tap Enemy-1-0");
        Assert.Equal("30", Shown("Score"));
        Assert.Equal("1.05", Shown("Multiplier"));
        Assert.Equal(1, Game.Combo);
        Assert.Equal(1, Game.getEnemiesDefeated());
        Assert.Equal(new[] { 1, 0, 0 }, Game.EnemyKills);   // a water creature: kills are counted 0 water, 1 fire, 2 earth
    }

    [Fact]
    public void WrongElementOrSwitchingWithoutAHitResetsTheMultiplier()
    {
        StartRun(0, 1, 0);
        Kill(1);
        // Switching element after a hit keeps the multiplier, but a tap with the wrong element
        // kills nothing and resets it to 1.
        Run("key 2");
        Assert.Equal("1.05", Shown("Multiplier"));
        Assert.True(Until(() => Nearest("Enemy-") != null));
        Run("tap " + Nearest("Enemy-").name.Replace("(Clone)", ""));
        Assert.Equal("1", Shown("Multiplier"));
        Assert.Equal(1, Game.getEnemiesDefeated());
        Run("key 1");
        Kill(2);
        // Switching away and back with no hit in between also resets it.
        Run("wait 0.3", "key 2", "key 1", "wait 0.1");
        Assert.Equal("1", Shown("Multiplier"));
    }

    [Fact]
    public void WorldZeroKeepsTheMultiplierAtOne()
    {
        // In world 0 two kills score 30 each, with no combo and no multiplier.
        StartRun(0, 0, 2);
        Kill(2);
        Assert.Equal("60", Shown("Score"));
        Assert.Equal("1", Shown("Multiplier"));
        Assert.Equal(0, Game.Combo);
    }

    [Fact]
    public void OneTapHitsAnArmouredEnemyTwiceThroughItsTouchEffect()
    {
        Play(1, 2, 5000);
        GameObject enemy = null;
        // Waits until no other enemy is within 2 in the armoured enemy's lane, so the kill and
        // score come from it alone.
        Assert.True(Until(() => (enemy = Session.Find("Enemy-1-2")) != null
            && !Enemies().Any(e => e != enemy && Lane(e) == Lane(enemy) && Math.Abs(Ahead(e) - Ahead(enemy)) < 2), 60));
        // One tap leaves the fire touch effect behind; the armoured enemy dies, and the score is a
        // single kill's 30.
        Run("tap Enemy-1-2");
        Assert.NotNull(Session.Find("TouchEffect-Fire(Clone)"));
        Assert.False(enemy.activeSelf);
        Assert.Equal("30", Shown("Score"));
    }

    [Fact]
    public void TappedCrateDropsAPowerUpOrAnEnemyForTheRightElement()
    {
        Play(1, 3, 5000);
        GameObject crate = Await("Crate-1");
        // Element 1 leaves the crate intact; after key 1 the taps break it.
        Run("key 2", "tap Crate-1");
        Assert.True(crate.activeSelf);
        Run("key 1");
        var seen = new HashSet<string>();
        // Taps crates with no enemy beside them and records what new lane object appears in the
        // crate's lane, until both an enemy and a power-up have been seen or 1500 steps pass.
        for (int i = 0; i < 1500 && seen.Count < 2; i++)
        {
            Run("wait 0.1");
            if ((crate = Session.Find("Crate-1")) == null || Enemies().Any(e => Lane(e) == Lane(crate) && Math.Abs(Ahead(e) - Ahead(crate)) < 2)) continue;
            var before = Host.SceneObjects.Where(g => g.activeInHierarchy).ToHashSet();
            Run("tap Crate-1");
            Assert.False(crate.activeSelf);
            // The kind is the name's part before the first '-'.
            foreach (var g in Host.SceneObjects.Where(g => g.activeInHierarchy && !before.Contains(g) && g.GetComponent<LaneController>() != null && Lane(g) == Lane(crate)))
                seen.Add(g.name.Split('-')[0]);
        }
        Assert.Equal(new[] { "Enemy", "PowerUp" }, seen.OrderBy(s => s));
    }
}

public class CollisionTests : RunTest
{
    [Fact]
    public void ObstacleOrEnemyInThePlayersLaneHurtsIt()
    {
        Play(1, 0, 1000);
        // A world 1 rock costs 40 life and a type 0 enemy 30; the life bar shows life over the
        // starting 1000, to two decimals.
        Assert.Equal(40, Meet(Await("Rock-1")));
        Assert.Equal(30, Meet(Await("Enemy-1-0")));
        Assert.Equal((Player.getPlayerLife() / 1000).ToString("0.00"), Bar("LifeBar"));
    }

    [Fact]
    public void EnemyGettingPastHurtsThePlayerAndResetsTheMultiplier()
    {
        Play(1, 0, 1000);
        Kill(1);
        GameObject enemy = Await("Enemy-");
        // The next lane over, wrapping 2 to 0, lets the enemy pass without contact; it still costs
        // 30 and resets the multiplier.
        MoveTo((Lane(enemy) + 1) % 3);
        Assert.Equal(30, Meet(enemy, inLane: false));
        Assert.Equal("1", Shown("Multiplier"));
    }

    [Fact]
    public void FireAbnormalEnemyHurtsTwiceOnContactAndDiesInAnExplosion()
    {
        Play(2, 1, 5000);
        Run("key 2");
        // Element 1 cannot kill this enemy, so it reaches the player and costs 60 life in all.
        Assert.Equal(60, Meet(Await("Enemy-2-1", 90)));
        GameObject enemy = null;
        // Follows Enemy-2-1 into its lane until it is between 1.2 and 1.9 ahead, close enough for
        // its death explosion to reach the player.
        for (int i = 0; i < 5000 && !(enemy && Lane(enemy) == Player.getCurrentLane() && Ahead(enemy) > 1.2f && Ahead(enemy) < 1.9f); i++)
        {
            if ((enemy = Session.Find("Enemy-2-1")) && Ahead(enemy) > 3) MoveTo(Lane(enemy));
            Run("wait 0.02");
        }
        float life = Player.getPlayerLife();
        Run("tap Enemy-2-1", "wait 0.02");   // the explosion placed by the tap meets the player in the next physics step
        Assert.False(enemy.activeSelf);
        Assert.NotNull(Session.Find("Enemy-FireAbnormalDeath"));
        // The explosion costs 40 life.
        Assert.Equal(40, life - Player.getPlayerLife());
    }

    [Fact]
    public void WaterAbnormalEnemyTakenMidMoveComesBackOnItsNewLane()
    {
        Play(1, 2, 100000);
        Run("key 2");
        // True when the enemy's x is its current lane's x plus heightPad, within 0.01, meaning it
        // sits on a lane rather than between two.
        Func<GameObject, bool> onLane = e =>
        {
            LaneController lane = e.GetComponent<LaneController>();
            return Math.Abs(e.transform.position.x - lane.getLane(lane.getCurrentLane()).transform.position.x - lane.heightPad) < 0.01f;
        };
        var taken = new HashSet<GameObject>();   // taken mid-move, not yet back from the pool
        int back = 0;
        for (int i = 0; i < 5000 && back < 3; i++)
        {
            foreach (GameObject e in Road("Enemy-1-1").Where(taken.Contains).ToList())
            {
                // Back from the pool: on its new lane, with no move of its last use going on.
                Assert.False(e.GetComponent<LaneMovementController>().HasMoved());
                Assert.True(onLane(e));
                taken.Remove(e);
                back++;
            }
            // Touches a water abnormal enemy that is mid lane change and 1 to 8 ahead; if it is
            // inactive after the step, it was taken mid-move.
            GameObject moving = Road("Enemy-1-1").FirstOrDefault(e => e.GetComponent<LaneMovementController>().HasMoved() && Ahead(e) > 1 && Ahead(e) < 8);
            if (moving != null) Host.Touch(Host.ScreenPoint(moving.transform.position));
            Run("wait 0.02");
            if (moving != null && !moving.activeSelf) taken.Add(moving);
        }
        // Three enemies taken mid-move must come back settled on their lanes within 5000 steps.
        Assert.Equal(3, back);
    }

    [Fact]
    public void WaterAbnormalEnemyChangesLanesAndEarthAbnormalGetsAHigherSpeedCap()
    {
        Play(1, 2, 5000);
        var lanes = new Dictionary<GameObject, HashSet<int>>();
        // Records every lane each water abnormal clone is seen in until one has been in two lanes.
        Assert.True(Until(() => lanes.Values.Any(l => l.Count > 1), 60, () =>
        {
            foreach (var e in Road("Enemy-1-1")) (lanes.TryGetValue(e, out var l) ? l : lanes[e] = new HashSet<int>()).Add(Lane(e));
        }));
        GameObject earth = Await("Enemy-0-1"), normal = Await("Enemy-0-0");
        Run("wait 0.1");
        Speed fast = earth.GetComponent<GameObjectMover>().speed, plain = normal.GetComponent<GameObjectMover>().speed;
        // The earth abnormal's speed cap is the plain enemy's cap plus a fifth of its own initial
        // speed: a cap of 10 and an initial speed of 5 give 11.
        Assert.Equal(plain.getMaxSpeed() + fast.initialSpeed * 0.2f, fast.getMaxSpeed(), 3);
    }
}

public class CoinTests : RunTest
{
    [Fact]
    public void TouchedCoinsAreCollectedAndTheirGroupComesBackWhole()
    {
        Play(1, 0, 5000);
        GameObject group = Await("Coins-Line");
        // A Coins-Line group holds five coin children; the player stays in its lane, so touching
        // the first adds one coin and the other four follow within 5 s.
        var coins = Enumerable.Range(0, 5).Select(i => group.transform.GetChild(i).gameObject).ToList();
        MoveTo(Lane(group));
        Assert.Equal(1, Meet(coins[0], () => Game.Coins, false));
        int first = Game.Coins;
        Assert.True(Until(() => coins.All(c => !c.activeSelf), 5));
        Assert.Equal(first + 4 + "", Shown("Coins"));
        // The group leaves the road, then returns from the pool with all five coins active again.
        Assert.True(Until(() => !group.activeSelf, 20));
        Assert.True(Until(() => group.activeSelf, 90));
        Assert.All(coins, c => Assert.True(c.activeSelf));
    }
}

public class PowerUpTests : RunTest
{
    [Fact]
    public void PickedPowerUpsRunTheirPerksUnderTheDurationBar()
    {
        // AdditionalCoins at level 2 makes a coin pickup pay 400.
        Play(1, 3, 100000, ("AdditionalCoins-Level", 2));
        var effects = new Dictionary<string, Func<bool>>
        {
            ["DoubleDamage"] = () => Player.getPlayerDamage() == 60, ["Ethereality"] = () => Player.IsEthereal,
            ["Regen"] = () => Player.HasRegen, ["CoinCollision"] = () => Player.IsCoinCollisionOn
        };
        int perks = 0;
        // Keeps dropping pickups from world 1 crates within what remains of 150 s since the level
        // loaded, stopping after two timed perks.
        for (GameObject pickup; perks < 2 && (pickup = Drop(1, 150 - Time.timeSinceLevelLoad)) != null;)
        {
            // Substring(8) drops the PowerUp- prefix, leaving the perk's kind.
            string kind = pickup.name.Substring(8).Replace("(Clone)", "");
            float coins = Meet(pickup, () => Game.Coins);
            Assert.True(pickup && !pickup.activeSelf && pickup.transform.parent.CompareTag("ObjectPooler"));   // back in the pool
            if (kind == "AdditionalCoins")
            {
                Assert.Equal(400, coins);
                continue;
            }
            Assert.Equal(kind + " active", Shown("PowerUpUI-" + kind));
            Assert.Equal("1.00", Bar("DurationBar"));
            Assert.True(effects[kind]());
            Run("wait 6");
            // The bar starts at 1.00 and reads about half after 6 s, so these perks last about 12
            // s.
            Assert.InRange(float.Parse(Bar("DurationBar")), 0.45f, 0.55f);
            // Dodges power-ups while waiting, so a new pickup does not restart the perk before it
            // ends.
            Assert.True(Until(() => Player.PerkDuration == 0, 10, Shun));
            Run("wait 0.1");
            Assert.Null(Bar("DurationBar"));
            Assert.Null(Shown("PowerUpUI-" + kind));
            Assert.False(effects[kind]());
            perks++;
        }
        Assert.True(perks > 0);
    }

    [Fact]
    public void TheLastPowerUpInTheTableComesDownTheRoadToo()
    {
        DataManager.SetFloat("PlayerLife", 1000000);
        // Survival from world 0, stepping 0.5 s at a time for up to 400 s.
        StartRun(1, 0, 0);   // no crate is tapped, so every pickup comes from the road's spawns
        Assert.True(Until(() => Road("PowerUp-CoinCollision").Any(), 400, step: 0.5f));
    }
}

public class AbilityTests : RunTest
{
    [Fact]
    public void KillsChargeEarthFormWhoseArmourTakesHitsBeforeLife()
    {
        // Earth form equipped at level 1, on world 0 level 3.
        Play(0, 3, 1000, ("EarthForm-Status", 1), ("EarthForm-Unlocked", 1), ("EarthForm-Level", 1));
        Assert.Equal("0", Shown("EarthFormChargeCount"));
        // Nine kills give one charge, and clicking the form spends it.
        Kill(9);
        Assert.Equal("1", Shown("EarthFormChargeCount"));
        Run("click EarthForm");
        Assert.Equal("EarthForm!", Shown("EarthFormEffect"));
        Assert.Equal("0", Shown("EarthFormChargeCount"));
        // Armour starts full; the bar is Armor over 150.
        Assert.Equal("1.00", Bar("ArmorBar"));
        float life = Player.getPlayerLife();
        for (int i = 0; i < 20 && Player.Armor > 0; i++)
        {
            GameObject rock = null;
            // Waits, dodging, for a world 0 rock 3 to 8 ahead with no enemy within 12 and nothing
            // else in its lane before 12, so only the rock can hit.
            Assert.True(Until(() => (rock = Road("Rock-0").FirstOrDefault(r => Ahead(r) > 3 && Ahead(r) < 8 && !Road("").Any(g => g != r && Ahead(g) < 12
                && (g.CompareTag("Enemy") || (g.CompareTag("Obstacle") || g.name.StartsWith("PowerUp-")) && Lane(g) == Lane(r))))) != null, 60, Dodge));
            // Life and armour are counted together; a rock that misses gives 0 and is skipped.
            float lost = Meet(rock, () => -Player.getPlayerLife() - Player.Armor);
            if (lost == 0) continue;
            Assert.Equal(40, lost);
            // While armour lasts it takes the whole hit and life stays put.
            Assert.True(Player.Armor == 0 || Player.getPlayerLife() == life);
            Assert.Equal(Player.Armor > 0 ? (Player.Armor / 150).ToString("0.00") : null, Bar("ArmorBar"));
        }
        // 150 armour at 40 a rock: three rocks leave 30 armour, and the fourth takes that 30 and
        // 10 life, so life ends 10 lower.
        Assert.Equal(life - 10, Player.getPlayerLife());
    }

    [Fact]
    public void FireFormLetsAnyElementHitWithTheBerserkTouch()
    {
        Play(1, 0, 5000, ("FireForm-Status", 1), ("FireForm-Unlocked", 1), ("FireForm-Level", 3));
        // Seven kills charge fire form at level 3; afterwards one kill shows the berserk touch,
        // damage is 60 instead of 30, and both end within 14 s.
        Kill(7);
        Run("key 2", "click FireForm");
        Assert.Equal("FireForm!", Shown("FireFormEffect"));
        Kill(Game.getEnemiesDefeated() + 1);
        Assert.NotNull(Session.Find("TouchEffect-Berserk(Clone)"));
        Assert.Equal(60, Player.getPlayerDamage());
        Run("wait 14");
        Assert.Null(Bar("DurationBar"));
        Assert.Equal(30, Player.getPlayerDamage());
    }

    [Fact]
    public void WaterFormHealsTheEtherealPlayer()
    {
        Play(1, 0, 1000, ("WaterForm-Status", 1), ("WaterForm-Unlocked", 1), ("WaterForm-Level", 3));
        Kill(7);
        // Taking a rock first lowers life, so the heal can show.
        Meet(Await("Rock-1"));
        Run("click WaterForm");
        Assert.Equal("WaterForm!", Shown("WaterFormEffect"));
        Assert.True(Player.IsEthereal);
        float life = Player.getPlayerLife();
        // While ethereal, the next obstacle to arrive within 5 s costs nothing.
        Assert.Equal(0, Meet(Await("", 5, tag: "Obstacle")));
        Assert.True(Player.getPlayerLife() > life);
        Assert.True(Until(() => !Player.IsEthereal, 13));
    }

    [Fact]
    public void TwoKillsInOneFramePastTheTargetStillCharge()
    {
        Play(1, 0, 5000, ("WaterForm-Status", 1), ("WaterForm-Unlocked", 1), ("WaterForm-Level", 3));
        // Seven kills charge water form at level 3. Two enemies touched in the same frame take the
        // count from 6 to 8, past the target, and the charge still counts.
        Kill(6);
        Assert.Equal(6, Game.getEnemiesDefeated());
        GameObject[] two = null;
        Assert.True(Until(() => (two = Enemies().Where(e => Ahead(e) > 1 && Ahead(e) < 8).Take(2).ToArray()).Length == 2, 30));
        foreach (GameObject enemy in two) Host.Touch(Host.ScreenPoint(enemy.transform.position));   // two fingers at once
        Run("wait 0.02");
        Assert.Equal(8, Game.getEnemiesDefeated());
        Assert.Equal("1", Shown("WaterFormChargeCount"));
    }
}

public class ComboTests : RunTest
{
    [Fact]
    public void ComboShowsFromThreeAndTheStreakBannerAtTwenty()
    {
        Play(1, 0, 5000);
        var shown = new HashSet<bool>();
        // Checked at every step: ComboValue shows the combo only from 3 up, so shown must end up
        // holding only true.
        Assert.True(Until(() => Game.Combo >= 20, 90, () =>
        {
            Dodge();
            shown.Add(Shown("ComboValue") == (Game.Combo >= 3 ? Game.Combo + "" : null));
        }));
        Assert.Equal(new[] { true }, shown);
        Assert.Equal("20", Shown("StreakValue"));
        // An element switch with no hit clears the combo and hides its text, while HighestCombo
        // keeps the peak.
        Run("key 2", "key 1", "wait 0.1");
        Assert.Null(Shown("ComboValue"));
        Assert.True(Game.HighestCombo >= 20);
    }
}

public class PauseTests : RunTest
{
    [Fact]
    public void PauseHoldsTheRunAndTheCountdownResumesIt()
    {
        // Pause freezes the player's z; the countdown after Resume still holds it, and the run
        // goes on once the countdown is gone.
        StartRun(0, 1, 0);
        Run("wait 2", "click Pause");
        Transform player = Session.Find("Player").transform;
        float z = player.position.z;
        Run("wait 2");
        Assert.Equal("Paused", Shown("PauseTitle"));
        Assert.Null(Shown("Distance"));
        Assert.Equal(z, player.position.z);
        Run("click Resume", "wait 1");
        // One second after Resume the countdown reads 1.
        Assert.Equal("1", Shown("Countdown"));
        Assert.Equal(z, player.position.z);
        Run("wait 2.5");
        Assert.Null(Session.Find("Countdown"));
        Assert.NotNull(Shown("Distance"));
        Assert.True(player.position.z < z);
    }
}

public class QuitTests : RunTest
{
    [Fact]
    public void QuittingDuringARunStoresItsStatistics()
    {
        StartRun(0, 0, 2);
        Kill(2);
        // Quitting pays the collected coins plus half the remaining life, rounded down: 101 life
        // adds 50.
        int coins = Game.Coins + (int)(Player.getPlayerLife() / 2);
        Run("quit");
        // Both kills in world 0 count as earth kills.
        Assert.Equal(2, Saved("EnemiesDefeated"));
        Assert.Equal(2, Saved("EarthEnemyKills"));
        Assert.Equal((int)Game.getDistance(), Saved("Distance"));
        Assert.Equal(coins, Saved("Coins"));
    }
}
