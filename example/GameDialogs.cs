using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The Game scene's dialogs (cutscenes): one prefab per cutscene class, and the object that opens the
// story's dialogs at the start of a run. A dialog shows its line in the Text `Dialog`; `click Next`
// pages it (once per 1.5 s). The two-speaker dialogs also have a lower box (`Dialog-Down`,
// `Next-Down`, `Portrait-Down`) that their Unity animation shows in turn with the upper one; here
// it stays hidden, so a line shows once. CutScene3's creatures are tapped with `tap Earthling-1`
// (-2, -3) and `tap Earthling`; CutScene4's power-ups come along the lanes.
public static partial class Scenes
{
    // The earth boss's unlock screen (the boss builder calls it).
    static GameObject BuildCutScene5()
    {
        return Dialog<CutScene5>("CutScene5").gameObject;
    }

    // EndGameController's cutscenes: CutScene8 ends world 1, CutScene11 (then CutScene12) world 2.
    static GameObject[] BuildEndGameCutscenes()
    {
        CutScene11Manager cutScene11 = Dialog<CutScene11Manager>("CutScene11");
        cutScene11.continuation = Dialog<CutScene12Manager>("CutScene12").gameObject;
        return new[] { Dialog<CutScene8Manager>("CutScene8").gameObject, cutScene11.gameObject };
    }

    static void BuildStory()
    {
        StoryDialogs story = Obj("Story").AddComponent<StoryDialogs>();
        story.sequenceManager = gameControllerObject.GetComponent<SequenceManager>();
        story.opening = new[] { Dialog<CutScene6Manager>("CutScene6").gameObject, Dialog<CutScene7>("CutScene7").gameObject, BuildCutScene3() };
        CutScene4Manager cutScene4 = Dialog<CutScene4Manager>("CutScene4");
        DialogStage stage = cutScene4.gameObject.AddComponent<DialogStage>();
        // Timed power-ups (they set PerkDuration, which CutScene4 waits for), one per lane.
        GameObject[] powerups = gameControllerObject.GetComponent<GameController>().powerups;
        stage.powerUps = System.Array.FindAll(powerups, p => p.name == "PowerUp-DoubleDamage" || p.name == "PowerUp-Ethereality" || p.name == "PowerUp-Regen");
        story.powerUpLesson = cutScene4.gameObject;
        story.petReturns = Dialog<CutScene9Manager>("CutScene9").gameObject;
        story.petGone = Dialog<CutScene10Manager>("CutScene10").gameObject;
    }

    // CutScene3: its defeatable earth creatures (`Earthling-1` to `-3`, one per lane, a few steps
    // ahead) wait under `Earthlings` until the dialog shows them; `Earthling` comes for the damage lessons.
    static GameObject BuildCutScene3()
    {
        CutScene3Manager cutScene = Dialog<CutScene3Manager>("CutScene3");
        GameObject enemies = cutScene.defeatableEnemies = Obj("Earthlings", cutScene.transform);
        List<GameObject> children = new List<GameObject>();
        for (int lane = 0; lane < 3; lane++)
        {
            GameObject enemy = TutorialEnemy("Earthling-" + (lane + 1));
            enemy.transform.SetParent(enemies.transform);
            LaneController laneController = enemy.GetComponent<LaneController>();
            laneController.hasRandomLane = false;
            laneController.lane = lane;
            children.Add(enemy);
        }
        enemies.SetActive(false);
        cutScene.poolableObjects = children.ToArray();
        DialogStage stage = cutScene.gameObject.AddComponent<DialogStage>();
        stage.buttons = new[] { cutScene.upButton, cutScene.downButton };
        stage.enemies = enemies.transform;
        stage.lessonEnemy = TutorialEnemy("Earthling");
        return cutScene.gameObject;
    }

    // World 0's normal enemy (30 life, a fire tap kills it, a hit costs 30), 8 ahead instead of 25.
    static GameObject TutorialEnemy(string name)
    {
        GameObject enemy = EnemyPrefab(name, 0, 0, true);
        enemy.GetComponent<LaneController>().zPosition = -8;
        return enemy;
    }

    // A dialog prefab: Animator, the cutscene, its countdown if it has one, and its boxes. The fields
    // are the cutscene's own (each class declares them), so they are set by name.
    static T Dialog<T>(string name) where T : CutSceneController
    {
        GameObject dialog = Host.Prefab(name);
        dialog.AddComponent<Animator>();
        T cutScene = dialog.AddComponent<T>();
        SetField(cutScene, "countdown", gameCountdown);
        if (typeof(T).GetField("text") != null)
        {
            DialogBox(cutScene, dialog.transform, "", "button", "text", null);
            return cutScene;
        }
        DialogBox(cutScene, dialog.transform, "", "upButton", "upText", "upImage");
        GameObject down = Obj("DialogBox-Down", dialog.transform);
        down.SetActive(false);
        DialogBox(cutScene, down.transform, "-Down", "downButton", "downText", "downImage");
        foreach (string speaker in new[] { "Aegon", "Ailow", "Brees" })
            SetField(cutScene, speaker.ToLower() + "Sprite", new Sprite { name = speaker });
        return cutScene;
    }

    static void DialogBox(CutSceneController cutScene, Transform parent, string suffix, string button, string text, string image)
    {
        if (image != null) SetField(cutScene, image, Obj("Portrait" + suffix, parent).AddComponent<Image>());
        SetField(cutScene, text, Label("Dialog" + suffix, parent));
        SetField(cutScene, button, Button("Next" + suffix, parent, Calls(cutScene, "IncreaseTaps")));
    }

    static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance)?.SetValue(target, value);
    }
}

// Opens the story's dialogs when an adventure run starts: world 0 level 0 CutScene6, 7 and 3 (in
// sequence), level 1 CutScene4; world 2 level 0 CutScene9 once the pet is placed, level 2
// CutScene10. Nothing in the game marks them as seen, so they open on every such run.
public class StoryDialogs : MonoBehaviour
{
    public SequenceManager sequenceManager;
    public GameObject[] opening;
    public GameObject powerUpLesson, petReturns, petGone;

    GameObject[] dialogs = new GameObject[0];

    void Start()
    {
        int world = DataManager.GetCurrentInt("World", 0), level = DataManager.GetCurrentInt("Level", 0);
        if (DataManager.GetCurrentInt("GameMode", 0) != 0) world = -1;   // survival: no story
        if (world == 0 && level == 0) dialogs = opening;
        else if (world == 0 && level == 1) dialogs = new[] { powerUpLesson };
        else if (world == 2 && level == 0) dialogs = new[] { petReturns };
        else if (world == 2 && level == 2) dialogs = new[] { petGone };
        Update();
    }

    void Update()
    {
        // CutScene9 hides the pet, which PetController places a frame after the start.
        if (dialogs.Length > 0 && dialogs[0] == petReturns && GameObject.FindWithTag("Pet") == null) return;
        foreach (GameObject dialog in dialogs) sequenceManager.AddSequence(dialog);
        enabled = false;
    }
}

// Plays what the tutorial dialogs' Unity animations did, from the parameters the cutscenes give
// their Animator. CutScene3: the earth creatures appear at line 13 and come at the player from line
// 19, where Next waits until none is left; at lines 22 and 23, while the hit is not yet taken, one
// comes in the player's lane (to hit) or beside it (to pass). CutScene4: at line 8, while no
// power-up is taken, one waits in each lane.
public class DialogStage : MonoBehaviour
{
    public GameObject[] buttons;
    public Transform enemies;
    public GameObject lessonEnemy;
    public GameObject[] powerUps = new GameObject[0];

    Animator animator;
    LaneController playerLane;
    List<GameObject> offered = new List<GameObject>();

    void Awake()
    {
        animator = GetComponent<Animator>();
        playerLane = GameObject.FindWithTag("Player").GetComponent<LaneController>();
    }

    void Update()
    {
        int taps = animator.GetInteger("taps");
        if (enemies != null)
        {
            enemies.gameObject.SetActive(taps >= 13);
            for (int i = 0; i < enemies.childCount; i++)
                enemies.GetChild(i).GetComponent<GameObjectMover>().willMove = taps >= 19;
            if (taps == 19 && animator.GetInteger("enemyCount") > 0)
                foreach (GameObject button in buttons) button.SetActive(false);
            int hits = animator.GetInteger("attainedDamage");
            if (enemies.childCount == 0 && (taps == 22 && hits < 1 || taps == 23 && hits < 2))
                Place(Instantiate(lessonEnemy), enemies, (playerLane.getCurrentLane() + (taps == 22 ? 0 : 1)) % 3);
        }
        if (powerUps.Length > 0 && taps == 8 && !animator.GetBool("hasPowerup") && !offered.Exists(p => p))
        {
            offered.Clear();
            for (int lane = 0; lane < powerUps.Length; lane++)
                offered.Add(Place(Instantiate(powerUps[lane]), null, lane));
        }
    }

    static GameObject Place(GameObject thing, Transform parent, int lane)
    {
        if (parent != null) thing.transform.SetParent(parent);
        LaneController laneController = thing.GetComponent<LaneController>();
        laneController.setCurrentLane(lane);
        laneController.setPosition();
        return thing;
    }
}
