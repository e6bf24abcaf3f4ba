/*
 * Assembles the Game scene: the three lanes, the GameController object with its sibling
 * controllers, the pooled effects, enemy, power-up, obstacle and coin prefabs, the world holders
 * and portals, the player and camera, the pool, the countdown, the HUD with its pause and end
 * screens, and then the bosses, end cutscenes and story. The static fields below are the shared
 * state that the small helpers and the boss and dialog builders read, so BuildGame fills them
 * before any call that needs them. gameLanes has to exist before the first Lanes call, the effects
 * before EnemyPrefab and ObstaclePrefab, and the countdown and GameController object before the
 * dialogs and bosses. The prefab arrays built here are handed by reference to both GameController
 * and ObjectPooler.
 */
using UnityEngine;
using UnityEngine.UI;

// The Game scene. Geometry: three lanes at x = 2, 0, -2 (lane 0 is "up" on screen); the player
// runs along -z from z = 0; whatever is ahead has a lower z and comes toward the player along +z.
// The camera looks down (rotation (90, 90, 0)): screen up is +x, screen right is -z.
public static partial class Scenes
{
    // Shared with the boss and dialog builders (GameBosses.cs, GameDialogs.cs); set by BuildGame
    // before it calls them.
    static GameObject[] gameLanes;          // the three lane objects, x = 2, 0, -2 (up to down)
    static GameObject gameCountdown;        // countdown prefab: CountdownController, willResumeGame
    static GameObject gameControllerObject; // the GameController scene object (tag GameController)
    static GameObject gameDeath, gameCoinEffect, gameObstacleDestroy, gameIceDestroy, gameExplosion;

    /// <summary>
    /// Index i names power-up i, its indicator and the player's perk key, so the three share one
    /// string. BuildStory finds CutScene4's pickups by these names, so renaming one changes which
    /// pickups it offers.
    /// </summary>
    static readonly string[] perkNames = { "AdditionalCoins", "DoubleDamage", "Ethereality", "Regen", "CoinCollision" };
    /// <summary>
    /// Also names the element buttons and their icons in BuildHud.
    /// </summary>
    internal static readonly string[] elementNames = { "Fire", "Water", "Earth" };   // ElementController types 0, 1, 2

    static void BuildGame()
    {
        // Built first, because every LaneController gets this same array from Lanes. x = 2 - 2i
        // gives 2, 0 and -2 for i = 0, 1, 2.
        gameLanes = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            gameLanes[i] = Obj("Lane-" + i);
            gameLanes[i].transform.position = new Vector3(2 - 2 * i, 0, 0);
        }
        // The controllers below all live on this one object, which the dialog and boss builders
        // later read through gameControllerObject.
        gameControllerObject = Obj("GameController", null, "GameController");
        LevelController levelController = gameControllerObject.AddComponent<LevelController>();
        SurvivalController survival = gameControllerObject.AddComponent<SurvivalController>();
        GameController game = gameControllerObject.AddComponent<GameController>();
        gameControllerObject.AddComponent<SequenceManager>();
        StatisticsController statistics = gameControllerObject.AddComponent<StatisticsController>();
        EndGameController endGame = gameControllerObject.AddComponent<EndGameController>();

        // Animations and effects handed out by the pool.
        gameDeath = Effect("EnemyDeath");
        gameCoinEffect = Effect("CoinCollisionEffect");
        gameObstacleDestroy = Effect("ObstacleDestroy");
        gameIceDestroy = Effect("ObstacleDestroy-Ice");
        // The fire abnormal enemy dies in an explosion; the pool keeps it under this name.
        gameExplosion = Effect("Enemy-FireAbnormalDeath");
        // A trigger box 3 wide, 6 high and 3 deep. Like the other layer-2 objects here, it sits on
        // Unity's Ignore Raycast layer, so taps pass through it.
        ExplosionController explosion = gameExplosion.AddComponent<ExplosionController>();
        explosion.damage = 40;
        Box(gameExplosion, new Vector3(3, 6, 3));
        gameExplosion.layer = 2;
        // Index 0 Fire, 1 Water, 2 Earth, 3 Berserk. The 30-unit height of each touch box lets it
        // reach the objects below the overhead camera.
        GameObject[] touches = new GameObject[4];   // by element, then fire form
        string[] touchNames = { "Fire", "Water", "Earth", "Berserk" };
        for (int i = 0; i < 4; i++)
        {
            touches[i] = Effect("TouchEffect-" + touchNames[i]);   // not the element buttons' names
            touches[i].tag = "Touch";
            touches[i].AddComponent<TouchObject>().lifetime = 0.2f;
            Box(touches[i], new Vector3(1.5f, 30, 1.5f));
        }

        // Index 4 * world + type, so world 1 type 2 is enemies[6]. Crates copy each world's block
        // of four from this layout.
        game.enemies = new GameObject[12];
        for (int w = 0; w < 3; w++)
            for (int t = 0; t < 4; t++)
                game.enemies[4 * w + t] = EnemyPrefab("Enemy-" + w + "-" + t, w, t, false);
        // Each pickup holds its own indicator, and both are made from the same perkNames entry.
        game.powerups = new GameObject[5];
        GameObject[] indicators = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            indicators[i] = Host.Prefab("PowerUpUI-" + perkNames[i]);
            indicators[i].AddComponent<PowerUpUI>();
            indicators[i].AddComponent<Text>().text = perkNames[i] + " active";
            GameObject pickup = game.powerups[i] = Host.Prefab("PowerUp-" + perkNames[i]);
            pickup.AddComponent<PerksController>().powerUpUI = indicators[i];
            Mover(pickup, 0.5f, false);
            // Starts 25 units ahead of the player, like enemies, obstacles, coins and portals.
            Lanes(pickup, -25).willReset = true;   // a crate places its pickup itself
            Box(pickup, Vector3.one);
            pickup.layer = 2;
        }
        // Index 3 * world + kind, so world 2's crate is obstacles[8].
        game.obstacles = new GameObject[9];
        for (int w = 0; w < 3; w++)
            for (int k = 0; k < 3; k++)
                game.obstacles[3 * w + k] = ObstaclePrefab(w, k, game);
        // The line spans 6 units (5 coins, 1.5 apart) and the short group spans 3.
        game.coinGroups = new[] { CoinGroup("Coins-Line", 5), CoinGroup("Coins-Short", 3) };
        game.worlds = new GameObject[3];
        survival.portal = new GameObject[3];
        for (int w = 0; w < 3; w++)
        {
            // Each holder has three tagged children (Music with its AudioSource, Enemies,
            // WorldObjects) and one portal of the same world index.
            GameObject world = game.worlds[w] = Host.Prefab("World-" + w);
            world.tag = "WorldHolder";
            Obj("Music", world.transform, "World").AddComponent<AudioSource>();
            Obj("Enemies", world.transform, "Enemies");
            Obj("WorldObjects", world.transform, "WorldObjects");
            GameObject portal = survival.portal[w] = Host.Prefab("Portal-" + w);
            Lanes(portal, -25);
            PortalController portalController = portal.AddComponent<PortalController>();
            portalController.world = w;
            portalController.isWorldObject = true;
            Box(portal, Vector3.one);
            portal.layer = 2;
        }

        // Built before the camera, since CameraFollow takes the player's transform.
        GameObject player = BuildPlayer();
        GameObject camera = Obj("Main Camera", null, "MainCamera");
        camera.transform.position = new Vector3(0, 20, -9);
        camera.transform.rotation = Quaternion.Euler(90, 90, 0);
        camera.AddComponent<Camera>().orthographicSize = 10;
        camera.AddComponent<CameraFollow>().target = player.transform;
        camera.AddComponent<TouchInputController>().touch = touches;

        // Gets the same arrays GameController holds, so a prefab changed in either place changes
        // in both. The max values below are per-kind pool sizes.
        ObjectPooler pooler = Obj("ObjectPooler", null, "ObjectPooler").AddComponent<ObjectPooler>();
        pooler.enemies = game.enemies;
        pooler.obstacles = game.obstacles;
        pooler.powerups = game.powerups;
        pooler.coinGroups = game.coinGroups;
        pooler.powerUpIndicators = indicators;
        // Filled in the order of ObjectPooler's touchEffectNames.
        pooler.touchEffects = new[] { touches[1], touches[0], touches[2], touches[3] };
        pooler.deathAnimation = gameDeath;
        pooler.coinCollisionAnimation = gameCoinEffect;
        pooler.obstacleDestroyAnimation = gameObstacleDestroy;
        pooler.iceObstacleDestroyAnimation = gameIceDestroy;
        pooler.explosion = gameExplosion;
        pooler.maxEnemies = 12;
        pooler.maxObstacles = 8;
        pooler.maxPowerups = 3;
        pooler.maxPowerUpIndicators = 2;
        pooler.maxCoins = 6;
        pooler.maxTouchEffects = 6;
        pooler.maxExplosion = 6;
        pooler.maxDeathAnimation = 8;
        pooler.maxCoinCollisionAnimation = 6;
        pooler.maxObstacleDestroyAnimation = 6;
        pooler.maxIceObstacleDestroyAnimation = 6;

        // Made before the Resume and GameOverResume buttons and before the dialogs, which all hold
        // this prefab. Its target is 3, and with willResumeGame set it is the step that restarts
        // play after a pause or a revive.
        gameCountdown = Host.Prefab("Countdown");
        CountdownController countdown = gameCountdown.AddComponent<CountdownController>();
        countdown.text = gameCountdown.AddComponent<Text>();
        countdown.countdownTarget = 3;
        countdown.willResumeGame = true;

        // game.gameUI is the HUD panel, not its canvas, so the Pause button added below lives on
        // the panel that GameController hides and shows.
        game.gameUI = BuildHud(game, touches);
        GameObject pause = game.pauseCanvas = Obj("PauseCanvas");
        Label("PauseTitle", pause.transform, "Paused");
        // Resume hides the pause canvas and creates a countdown, so play resumes only when that
        // countdown finishes.
        Button("Resume", pause.transform, Calls(pause, "SetActive", "false"), Calls(gameCountdown, "Instantiate"));
        pause.SetActive(false);
        Button("Pause", game.gameUI.transform, Calls(game, "PauseGame"), Calls(pause, "SetActive", "true"));

        // The end screens.
        GameObject over = endGame.gameOverCanvas = game.gameOverCanvas = Host.Prefab("GameOverCanvas");
        over.tag = "GameOverUI";
        Label("GameOverContent", over.transform).gameObject.AddComponent<GameOverContent>();
        Label("HighScore", over.transform).gameObject.AddComponent<StatisticTextDisplay>().id = "HighScore";
        GameOverResume resume = Button("GameOverResume", over.transform).AddComponent<GameOverResume>();
        resume.canvas = over;
        resume.text = Label("ResumeCost", resume.transform);
        resume.countdown = gameCountdown;
        Loader(Button("Home", over.transform, Calls(statistics, "StoreStatistics")), "Menu");
        Loader(Button("Retry", over.transform, Calls(statistics, "StoreStatistics")), "Game");
        GameObject finished = endGame.gameFinishedCanvas = game.gameFinishedCanvas = Host.Prefab("GameFinishedCanvas");
        Label("GameFinishedContent", finished.transform).gameObject.AddComponent<GameFinishedContent>();
        Label("HighestCombo", finished.transform).gameObject.AddComponent<StatisticTextDisplay>().id = "HighestCombo";
        Loader(Button("Home", finished.transform), "Menu");

        // Left until the end, because these builders read gameControllerObject, gameCountdown, the
        // effects and game.powerups, which BuildStory filters by name.
        game.boss = BuildBosses();
        endGame.endGameCutscenes = BuildEndGameCutscenes();
        BuildStory();
    }

    /// <summary>
    /// The player sits at y 1.5 on layer 2 and moves at a constant speed of 4. It starts in the
    /// middle lane and builds its perks, pet and the two colliders that travel with it.
    /// </summary>
    static GameObject BuildPlayer()
    {
        GameObject player = Obj("Player", null, "Player");
        player.layer = 2;
        player.transform.position = new Vector3(0, 1.5f, 0);
        Obj("PlayerSprite", player.transform).AddComponent<Animator>();
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        Box(player, Vector3.one);
        Mover(player, 4, true);
        // Set after Mover, which always sets (0, 90, 0). Reversing the two lines would make the
        // player run along +z, away from what comes at it.
        player.transform.rotation = Quaternion.Euler(0, -90, 0);   // transform.right is +z
        // Lane 1 is the middle lane at x = 0. isPlayerDependent is off because this is the player
        // itself.
        LaneController lane = Lanes(player, 0);
        lane.lane = 1;
        lane.hasRandomLane = false;
        lane.isPlayerDependent = false;
        player.AddComponent<PlayerMovementController>();
        player.AddComponent<PlayerController>();
        player.AddComponent<AdditionalCoins>().key = perkNames[0];
        player.AddComponent<DoubleDamage>().key = perkNames[1];
        player.AddComponent<Ethereality>().key = perkNames[2];
        Regen regen = player.AddComponent<Regen>();
        regen.key = perkNames[3];
        // A regenInterval of 1; the four other perks are set up with their keys only.
        regen.regenInterval = 1;
        player.AddComponent<CoinCollision>().key = perkNames[4];
        // The tag is what StoryDialogs waits for before it queues CutScene9.
        GameObject pet = Host.Prefab("Pet-1");
        pet.tag = "Pet";
        pet.AddComponent<Animator>();
        pet.AddComponent<Text>().text = "Pet 1 runs beside the player";
        player.AddComponent<PetController>().pets = new[] { pet };
        // Whatever leaves this box has slipped past the player or dropped out of play.
        GameObject boundary = Obj("Boundary", player.transform);
        boundary.layer = 2;
        boundary.AddComponent<BoundaryController>();
        Box(boundary, new Vector3(12, 40, 46)).center = new Vector3(0, 0, -18);
        // A one-unit-deep tagged trigger slab, placed 3 units from the player along its local z.
        GameObject behind = Obj("ObstacleCollider", player.transform, "ObstacleCollider");
        behind.layer = 2;
        Box(behind, new Vector3(12, 40, 1)).center = new Vector3(0, 0, 3);
        return player;
    }

    /// <summary>
    /// Builds the HUD panel and returns it. On it go the value labels, five bars, combo displays,
    /// three form buttons, two control layouts and the touch panel.
    /// </summary>
    static GameObject BuildHud(GameController game, GameObject[] touches)
    {
        // The dialogs look the HUD up by this tag while the game is paused, so it sits on the canvas
        // above the HUD panel that GameController hides and shows.
        GameObject hud = Obj("HUD", Obj("HUDCanvas", null, "GameUI").transform);
        string[] values = { "Distance", "Coins", "Score", "Multiplier" };
        for (int i = 0; i < values.Length; i++)
            Label(values[i], hud.transform).gameObject.AddComponent<TextValueController>().textID = i;
        Image content, background;
        // The same two out variables are reused for each bar, so each one is assigned before the
        // next Bar call overwrites it.
        Bar("LifeBar", hud, out content, out background).AddComponent<LifeController>().content = content;
        ProgressController progress = Bar("ProgressBar", hud, out content, out background).AddComponent<ProgressController>();
        progress.content = content;
        progress.BG = background;
        DurationBarController duration = Bar("DurationBar", hud, out content, out background).AddComponent<DurationBarController>();
        duration.content = content;
        duration.BG = background;
        ArmorBarController armor = Bar("ArmorBar", hud, out content, out background).AddComponent<ArmorBarController>();
        armor.content = content;
        armor.BG = background;
        GameObject bossBar = Bar("BossLifeBar", hud, out content, out background);
        // Tagged so that it can be found by tag, which the other bars are not.
        bossBar.tag = "BossLifeBar";
        BossLifeBarController bossLife = bossBar.AddComponent<BossLifeBarController>();
        bossLife.content = content;
        bossLife.BG = background;

        GameObject combo = Obj("Combo", hud.transform);
        combo.AddComponent<Animator>();
        ComboController comboController = combo.AddComponent<ComboController>();
        comboController.comboValue = Label("ComboValue", combo.transform);
        comboController.comboLabel = Label("ComboLabel", combo.transform, "Combo");
        GameObject streak = Obj("ComboStreak", hud.transform);
        streak.AddComponent<Animator>();
        streak.AddComponent<ComboStreakController>().comboValue = Label("StreakValue", streak.transform);

        string[] forms = { "EarthForm", "WaterForm", "FireForm" };
        foreach (string form in forms)
        {
            GameObject button = Button(form, hud.transform);
            AbilityController ability = button.AddComponent<AbilityController>();
            ability.key = form;
            // Four charge targets, from 10 down to 7.
            ability.targetValues = new[] { 10, 9, 8, 7 };
            ability.chargeAnimator = Obj(form + "Charges", button.transform).AddComponent<Animator>();
            ability.content = Obj(form + "Fill", button.transform).AddComponent<Image>();
            ability.chargeText = Label(form + "ChargeCount", button.transform);
            GameObject abilityUI = Host.Prefab(form + "Effect");
            abilityUI.AddComponent<Text>().text = form + "!";
            abilityUI.AddComponent<DestroyByTime>().lifetime = 1;
            if (form == "EarthForm") button.AddComponent<EarthForm>().abilityUI = abilityUI;
            if (form == "FireForm") button.AddComponent<FireForm>().abilityUI = abilityUI;
            // Only this form gets extra components: a Regen and an Ethereality of its own, whose
            // keys are left unset, unlike the player's.
            if (form == "WaterForm")
            {
                button.AddComponent<Regen>().regenInterval = 1;
                button.AddComponent<Ethereality>();
                button.AddComponent<WaterForm>().abilityUI = abilityUI;
            }
        }

        GameObject controls = Obj("Controls", hud.transform);
        ControlLayoutController layouts = controls.AddComponent<ControlLayoutController>();
        layouts.layouts = new GameObject[2];
        // Two complete copies of the controls, mirrored between the sides. ControlLayoutController
        // receives both.
        for (int l = 0; l < 2; l++)
        {
            GameObject layout = layouts.layouts[l] = Obj("Layout-" + l, controls.transform);
            Label("LayoutName", layout.transform, l == 0 ? "Controls: movement left, elements right" : "Controls: elements left, movement right");
            MovementController up = Button("Up", layout.transform).AddComponent<MovementController>();
            up.inputKey = "up";
            // Up is +1 and Down is -1. Keyboard keys are "up", "down", and "1" to "3" for the
            // elements.
            up.direction = 1;
            MovementController down = Button("Down", layout.transform).AddComponent<MovementController>();
            down.inputKey = "down";
            down.direction = -1;
            for (int e = 0; e < 3; e++)
            {
                ElementController element = Button(elementNames[e], layout.transform).AddComponent<ElementController>();
                element.inputKey = (e + 1).ToString();
                element.type = e;
                // The world matches the type, so the Fire button (0) is also world 0, the world
                // whose boss is weak to fire.
                element.world = e;
                element.isActive = true;
                element.elementImage = Obj(elementNames[e] + "Icon", element.transform).AddComponent<Image>();
            }
        }
        // Gets touches in element order (Fire, Water, Earth, Berserk), unlike the reordered copy
        // the pool gets.
        Button("TouchPanel", hud.transform).AddComponent<TouchController>().touch = touches;
        return hud;
    }

    // A bar: its Image, the fill (named NAME + "Fill") and a background.
    static GameObject Bar(string name, GameObject parent, out Image content, out Image background)
    {
        GameObject bar = Obj(name, parent.transform);
        bar.AddComponent<Image>();
        content = Obj(name + "Fill", bar.transform).AddComponent<Image>();
        background = Obj(name + "BG", bar.transform).AddComponent<Image>();
        return bar;
    }

    // An enemy prefab of world w and type t (as ObjectPooler and GameController use them).
    // canDestroy: destroyed rather than repooled (CutScene3's defeatable enemies).
    static GameObject EnemyPrefab(string name, int world, int type, bool canDestroy)
    {
        // Every enemy starts 25 ahead, moves at 1.5 and is a trigger. Its life, armour and
        // weakness depend only on its type and world.
        GameObject enemy = Host.Prefab(name);
        enemy.tag = "Enemy";
        Lanes(enemy, -25).willReset = true;
        Mover(enemy, 1.5f, false);
        enemy.AddComponent<Rigidbody>();
        Box(enemy, Vector3.one);
        EnemyController controller = enemy.AddComponent<EnemyController>();
        // World 0 earth, 1 water, 2 fire creatures, numbered as StatisticsController counts kills
        // (0 water, 1 fire, 2 earth); weaknesses are numbered as the player's elements.
        controller.element = new[] { 2, 0, 1 }[world];
        // The modulo limits weaknesses to the elements up to the world's own. In world 0 every
        // type is weak to 0 (fire). In world 1 type 3 gives 3 % 2 = 1, and in world 2 type 2 gives
        // 2 % 3 = 2.
        controller.weaknessElement = type % (world + 1);
        controller.type = type;
        // Type 3 has 60 life; the others have 30. Type 2 also carries 30 armour and gets an
        // Animator.
        controller.initialLife = type == 3 ? 60 : 30;
        controller.isArmored = type == 2;
        controller.initialArmor = type == 2 ? 30 : 0;
        controller.deathAnimation = gameDeath;
        controller.coinCollisionAnimation = gameCoinEffect;
        controller.canDestroy = canDestroy;
        if (controller.isArmored) enemy.AddComponent<Animator>();
        // Type 1 is each world's abnormal enemy.
        if (type == 1 && world == 0) enemy.AddComponent<EnemyEarthAbnormalism>();
        if (type == 1 && world == 1)
        {
            // The water abnormal enemy also changes lanes, at speeds from 1.5 to 3.
            LaneMovementController movement = enemy.AddComponent<LaneMovementController>();
            movement.movementSpeed = new LaneMovementSpeed { minSpeed = 1.5f, maxSpeed = 3 };
            enemy.AddComponent<EnemyWaterAbnormalism>();
        }
        if (type == 1 && world == 2)
        {
            // Replaces the usual death animation with the pooled explosion, which deals 40 damage.
            controller.deathAnimation = gameExplosion;
            enemy.AddComponent<EnemyFireAbnormalism>();
        }
        return enemy;
    }

    // Kind 0 stands still, kind 1 rolls toward the player, kind 2 is a crate to tap.
    static GameObject ObstaclePrefab(int world, int kind, GameController game)
    {
        // The name is the kind's prefix plus the world, so kind 1 in world 2 is "Boulder-2".
        GameObject obstacle = Host.Prefab(new[] { "Rock-", "Boulder-", "Crate-" }[kind] + world);
        obstacle.tag = "Obstacle";
        Lanes(obstacle, -25);
        obstacle.AddComponent<Rigidbody>();
        Box(obstacle, Vector3.one);
        obstacle.AddComponent<AudioSource>();
        ObstacleController controller = obstacle.AddComponent<ObstacleController>();
        // World 0 gives 2, world 1 gives 1 and world 2 gives 0. Every obstacle deals 40 damage.
        controller.element = 2 - world;
        controller.damage = 40;
        controller.coinCollisionAnimation = gameCoinEffect;
        controller.destroyAnimation = world == 1 ? gameIceDestroy : gameObstacleDestroy;
        // Only the crate answers taps; the others let them through.
        obstacle.layer = kind == 2 ? 0 : 2;
        if (kind == 1)
        {
            controller.isMoving = true;
            // Rolls at 2, faster than the enemies' 1.5. Mover also turns it to face the player.
            Mover(obstacle, 2, false);
        }
        if (kind == 2)
        {
            ClickableControllerController crate = obstacle.AddComponent<ClickableControllerController>();
            crate.powerUps = game.powerups;
            crate.enemies = new GameObject[4];
            // Copies its world's four enemies, so a world-1 crate gets enemies[4] to enemies[7].
            System.Array.Copy(game.enemies, 4 * world, crate.enemies, 0, 4);
            crate.explosion = gameExplosion;
            crate.destroyAnimation = controller.destroyAnimation;
            crate.weaknessElement = 0;
        }
        return obstacle;
    }

    static GameObject CoinGroup(string name, int count)
    {
        // The coins sit at local z 0, -1.5, -3 and so on, each a 0.8 trigger on layer 2 tagged
        // Coin. CoinContainer on the group holds them, and Lanes places the group 25 ahead.
        GameObject group = Host.Prefab(name);
        Lanes(group, -25);
        group.AddComponent<CoinContainer>();
        for (int i = 0; i < count; i++)
        {
            GameObject coin = Obj("Coin", group.transform, "Coin");
            coin.layer = 2;
            coin.transform.localPosition = new Vector3(0, 0, -1.5f * i);
            coin.AddComponent<CoinController>();
            Box(coin, new Vector3(0.8f, 0.8f, 0.8f));
        }
        return group;
    }

    // A pooled animation or effect that goes back to the pool after half a second.
    static GameObject Effect(string name)
    {
        // Goes back to the pool after 0.5 s instead of being destroyed, which is why the pool
        // sizes above bound how many can show at once.
        GameObject effect = Host.Prefab(name);
        DestroyByTime timer = effect.AddComponent<DestroyByTime>();
        timer.lifetime = 0.5f;
        timer.willRepool = true;
        return effect;
    }

    /// <summary>
    /// Reads gameLanes, so it must not run before BuildGame fills that array. zPosition is an
    /// offset from the player, and isPlayerDependent defaults to on; the player itself turns it
    /// off.
    /// </summary>
    static LaneController Lanes(GameObject gameObject, float zPosition)
    {
        LaneController lane = gameObject.AddComponent<LaneController>();
        lane.lanes = gameLanes;
        lane.yPad = 0.5f;
        lane.zPosition = zPosition;
        lane.isPlayerDependent = true;
        return lane;
    }

    // Moves along transform.right * -1: +z for things coming at the player (rotation (0, 90, 0)).
    static GameObjectMover Mover(GameObject gameObject, float speed, bool isConstant)
    {
        // Adds a Rigidbody only if none exists, since a GameObject can hold only one.
        if (gameObject.GetComponent<Rigidbody>() == null) gameObject.AddComponent<Rigidbody>();
        // This rotation is what makes -right point along +z. A caller that needs another facing,
        // such as the player, must set it after this call.
        gameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
        GameObjectMover mover = gameObject.AddComponent<GameObjectMover>();
        mover.speed = new Speed { initialSpeed = speed };
        mover.isConstant = isConstant;
        return mover;
    }

    static BoxCollider Box(GameObject gameObject, Vector3 size)
    {
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        // Every collider made here is a trigger, so contacts come as trigger events rather than
        // physical collisions.
        box.isTrigger = true;
        box.size = size;
        return box;
    }

    static void Loader(GameObject button, string scene)
    {
        // The button loads the named scene: "Menu" or "Game" in the end screens.
        button.AddComponent<SceneLoader>().scene = scene;
    }
}
