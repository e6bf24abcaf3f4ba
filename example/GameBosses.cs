using UnityEngine;
using UnityEngine.UI;

// The Game scene's bosses, one per world (SCENES.md, Game, "Bosses, one per world"). A boss keeps
// bossAhead units ahead of the player at its speed, changes lanes, cycles its shield and sends its
// attacks down a lane toward the player (along +z). Each world's boss is weak to the element that
// world brings (ElementController.world): 0 fire, 1 water, 2 earth. A tap does 30 while the shield
// is down (PlayerController.initialDamage), so the bosses (900, 1050, 1200 life) take 30 to 40 taps.
public static partial class Scenes
{
    const float bossAhead = -7;       // boss z relative to the player (8.4 units ahead are on screen)
    const float attackAhead = -6.5f;  // where an attack starts, relative to the player, just before the boss

    // The three boss prefabs, index = world (0 earth boss, 1 water boss, 2 fire boss), as GameController.boss.
    static GameObject[] BuildBosses()
    {
        return new[] { EarthBoss(), WaterBoss(), FireBoss() };
    }

    // Derethor: rocks down its lane, rockfalls in a random lane (likelier when the player is not in
    // its lane), and from half life boulders lying in a random lane for the player to dodge.
    static GameObject EarthBoss()
    {
        GameObject intro = Introduction("EarthBoss-Introduction", "Derethor, warlord of the earth realm, blocks the way!");
        intro.AddComponent<BossIntroductionScript>();
        GameObject boss = Boss("EarthBoss", 0, 900, "EarthForm", intro, BuildCutScene5(), false,
            new LaneMovementSpeed { minSpeed = 2.5f, maxSpeed = 4 });
        BossController controller = boss.GetComponent<BossController>();
        controller.bossAttackInterval = Interval(1.6f, 2.4f, 2.2f, 3);
        controller.attackChance = new AttackChance { primary = 1, secondary = 0.25f, special = 0 };
        BossEarthController earth = boss.AddComponent<BossEarthController>();
        earth.specialChance = 0.3f;
        earth.durationDecrement = 0.4f;
        earth.attacks = new[] {
            BossAttack("EarthBoss-Rock", 2, 1.5f, 0.1f, false),
            BossAttack("EarthBoss-Rockfall", 2, 1.5f, 0.1f, true),
            BossAttack("EarthBoss-Boulder", 2, 0, 0.15f, true) };
        earth.attacks[2].GetComponent<BossAttackController>().isMotionLess = true;
        return boss;
    }

    // Brees: waves down her lane when the player is within one lane; below 60% life she hides
    // (Deform), heals and sends ice shards at random lanes; a shard broken with fire may find her.
    static GameObject WaterBoss()
    {
        GameObject boss = Boss("WaterBoss", 1, 1050, "WaterForm",
            Introduction("WaterBoss-Introduction", "Brees, warlord of the water realm, rises from the waves!"),
            UnlockPanel("WaterForm-Unlocked", "You have defeated Brees and gained the Water Form ability!"), true,
            new LaneMovementSpeed { minSpeed = 2, maxSpeed = 3.5f });
        boss.AddComponent<Animator>();   // BossWaterController's objectAnimator (isActivated)
        BossController controller = boss.GetComponent<BossController>();
        controller.bossAttackInterval = Interval(1.8f, 2.6f, 1.5f, 2);
        controller.attackChance = new AttackChance { primary = 1 };   // secondary is set by BossWaterController
        BossWaterController water = boss.AddComponent<BossWaterController>();
        water.specialChance = 0.5f;      // chance to hide once at 60% life or below
        water.durationDecrement = 0.3f;
        water.bossRegen = new BossRegen { rate = 10, interval = 1 };
        water.bossHide = new BossHide { duration = 6, interval = 10 };
        water.sprite = controller.sprite;
        water.deform = Host.Prefab("WaterBoss-Deform");
        water.deform.AddComponent<Animator>();
        water.deform.AddComponent<DestroyByTime>().lifetime = 1;
        GameObject shard = BossAttack("WaterBoss-IceShard", 1, 1, 0.1f, true);
        shard.layer = 0;                 // tappable
        shard.GetComponent<BoxCollider>().size = new Vector3(1.4f, 1, 1.4f);
        BossWaterSecondaryAttack ice = shard.AddComponent<BossWaterSecondaryAttack>();
        ice.weaknessElement = 0;
        ice.destroyAnimation = gameIceDestroy;
        ice.bossDeform = water.deform;
        water.attacks = new[] { BossAttack("WaterBoss-Wave", 1, 1.5f, 0.1f, false), shard };
        return boss;
    }

    // The dragon of Zarrith: follows the player's lane, breathes fireballs down its lane or a
    // stream of three flames down a random lane, and from 60% life an inferno (6 s cooldown).
    static GameObject FireBoss()
    {
        GameObject boss = Boss("FireBoss", 2, 1200, "FireForm",
            Introduction("FireBoss-Introduction", "The dragon, warlord of Zarrith, spreads its wings!"),
            UnlockPanel("FireForm-Unlocked", "You have defeated the dragon and gained the Fire Form ability!"), true,
            new LaneMovementSpeed { minSpeed = 2, maxSpeed = 3 });
        BossController controller = boss.GetComponent<BossController>();
        controller.bossAttackInterval = Interval(1.4f, 2.2f, 2.4f, 3.2f);
        controller.attackChance = new AttackChance { primary = 1, secondary = 0.3f, special = 0 };
        BossFireController fire = boss.AddComponent<BossFireController>();
        fire.sprite = controller.sprite;
        fire.specialChance = 0.4f;
        fire.durationDecrement = 0.3f;
        fire.bossFireSpecial = new BossFireSpecial { interval = 6 };
        // The stream: BossFireSecondary places its flames itself, in its own (random) lane.
        GameObject stream = Host.Prefab("FireBoss-FlameStream");
        stream.tag = "BossAttack";
        stream.layer = 2;
        Lanes(stream, 0);
        BossFireSecondary secondary = stream.AddComponent<BossFireSecondary>();
        secondary.secondaryAttack = BossAttack("FireBoss-Flame", 0, 1.5f, 0.08f, false);
        secondary.attackCount = 3;
        secondary.spawnInterval = 0.3f;
        secondary.zPosition = attackAhead;
        secondary.zPositionIncrement = -0.5f;
        stream.AddComponent<DestroyByTime>().lifetime = 8;   // its flames have left play by then
        GameObject inferno = BossAttack("FireBoss-Inferno", 0, 4, 0.2f, false);
        inferno.GetComponent<BoxCollider>().size = new Vector3(1, 1, 2);
        fire.attacks = new[] { BossAttack("FireBoss-Fireball", 0, 2, 0.1f, false), stream, inferno };
        return boss;
    }

    // The parts every boss shares: BossController with its children and settings,
    // LaneMovementController, LaneController, Rigidbody, BoxCollider (to be tapped), AudioSource.
    static GameObject Boss(string name, int world, float life, string abilityID, GameObject introduction,
        GameObject unlockScreen, bool isIntelligent, LaneMovementSpeed laneChanges)
    {
        GameObject boss = Host.Prefab(name);
        boss.tag = "Boss";
        boss.transform.rotation = Quaternion.Euler(0, 90, 0);   // transform.right is -z: runs with the player
        BossController controller = boss.AddComponent<BossController>();
        controller.introduction = introduction;
        controller.unlockScreen = unlockScreen;
        controller.sprite = Obj(name + "-Sprite", boss.transform);
        controller.sprite.AddComponent<Animator>();
        controller.shield = Obj(name + "-Shield", boss.transform);
        controller.shield.AddComponent<Animator>();
        controller.armorDurationHandler = new ArmorDurationHandler {
            minRestDuration = 3, maxRestDuration = 4.5f, minArmorDuration = 1.5f, maxArmorDuration = 2.5f };
        controller.life = life;
        controller.movementRate = 0.1f;   // x per physics step: a lane (2 units) in 0.4 s
        controller.weaknessElement = world;
        controller.abilityID = abilityID;
        LaneMovementController movement = boss.AddComponent<LaneMovementController>();
        movement.movementSpeed = laneChanges;
        movement.isIntelligent = isIntelligent;
        movement.yPad = 0.5f;
        LaneController lane = Lanes(boss, bossAhead);
        lane.isMovableOnAwake = false;    // LaneMovementController places it
        boss.AddComponent<Rigidbody>();
        Box(boss, new Vector3(1.6f, 1, 1.6f));
        boss.AddComponent<AudioSource>();
        return boss;
    }

    // An attack coming toward the player from just ahead of the boss, in the boss's lane or a random
    // one; on reaching the player in its lane it costs damage x the player's initial life. On layer 2,
    // so that taps pass through it to the boss.
    static GameObject BossAttack(string name, int element, float speed, float damage, bool randomLane)
    {
        GameObject attack = Host.Prefab(name);
        attack.tag = "BossAttack";
        attack.layer = 2;
        attack.transform.position = new Vector3(0, 0, attackAhead);   // ChangeLane adds the player's z
        attack.transform.rotation = Quaternion.Euler(0, 90, 0);      // -transform.right is +z
        attack.AddComponent<Rigidbody>();
        Box(attack, new Vector3(1, 1, 1));
        Lanes(attack, attackAhead).isMovableOnAwake = false;        // BossAttackController places it
        BossAttackController controller = attack.AddComponent<BossAttackController>();
        controller.speed = speed;
        controller.damageMultiplier = damage;
        controller.yPad = 0.5f;
        controller.element = element;
        controller.hasRandomLane = randomLane;
        controller.coinCollisionAnimation = gameCoinEffect;
        controller.destroyAnimation = gameObstacleDestroy;
        return attack;
    }

    static BossAttackInterval Interval(float primaryMin, float primaryMax, float secondaryMin, float secondaryMax)
    {
        return new BossAttackInterval {
            primaryMinInterval = primaryMin, primaryMaxInterval = primaryMax,
            secondaryMinInterval = secondaryMin, secondaryMaxInterval = secondaryMax,
            specialMinInterval = secondaryMin, specialMaxInterval = secondaryMax };
    }

    // Shown while BossController holds the game for its six-second introduction.
    static GameObject Introduction(string name, string text)
    {
        GameObject intro = Host.Prefab(name);
        intro.AddComponent<Image>();
        Label("IntroductionText", intro.transform, text);
        return intro;
    }

    // The water and fire bosses' unlock screen: its button hands the sequence on (the end cutscene).
    static GameObject UnlockPanel(string name, string text)
    {
        GameObject panel = Host.Prefab(name);
        panel.AddComponent<Image>();
        Label("UnlockText", panel.transform, text);
        GameObject button = Button("Continue", panel.transform, Calls(gameControllerObject.GetComponent<SequenceManager>(), "MoveForward"));
        Label("ContinueText", button.transform, "Continue");
        return panel;
    }
}
