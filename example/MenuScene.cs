using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The Menu scene: the start-up objects, then one canvas whose panels hold the level select, the
// upgrades, the abilities, the control layouts, the rewarded ad, Google Play and the options.
public static partial class Scenes
{
    static void BuildMenu()
    {
        // Start-up, created first so that their Awake runs before the panels read the saved values.
        Obj("GameStart").AddComponent<GameStartController>();
        GameObject music = Obj("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicSingleton>();
        Obj("SingletonUI").AddComponent<SingletonUI>();

        GameObject message = MessagePrefab();
        GameObject prompt = PromptPrefab();

        GameObject canvas = Obj("MenuCanvas");
        CanvasTransition transition = canvas.AddComponent<CanvasTransition>();
        string[] names = { "LevelSelect", "Upgrades", "Abilities", "Layouts", "Ads", "GooglePlay", "Options" };
        transition.childs = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            transition.childs[i] = Obj(names[i], canvas.transform);
            transition.childs[i].AddComponent<Animator>();
        }
        Transform levels = transition.childs[0].transform, upgrades = transition.childs[1].transform,
            abilities = transition.childs[2].transform, layouts = transition.childs[3].transform,
            ads = transition.childs[4].transform, googlePlay = transition.childs[5].transform,
            options = transition.childs[6].transform;

        // Level select: 3 worlds of 5 levels, each locked until its "-Unlocked" key is set, and Survival.
        levels.gameObject.AddComponent<LevelSelector>();
        for (int w = 0; w < 3; w++)
        {
            for (int l = 0; l < 5; l++)
            {
                string id = w + "-" + l;
                GameObject button = Button("Level-" + id, levels);
                Label("LevelText-" + id, button.transform, "Level " + (w + 1) + "-" + (l + 1));
                GameObject lockImage = Obj("Lock-" + id, button.transform);
                lockImage.AddComponent<Image>();
                Label("LockText-" + id, lockImage.transform, "Locked");
                RunLoader(button, transition, 0, w, l);
                AdventureUnlockController unlock = button.AddComponent<AdventureUnlockController>();
                unlock.world = w;
                unlock.level = l;
                unlock.lockImage = lockImage;
            }
        }
        GameObject survival = Button("Survival", levels);
        Label("SurvivalText", survival.transform, "Survival");
        RunLoader(survival, transition, 1, 0, 0);

        // Upgrades: the controller (found by its tag), the coins, then price, level and buy per item.
        upgrades.gameObject.tag = "UpgradeController";
        UpgradeController upgrade = upgrades.gameObject.AddComponent<UpgradeController>();
        Label("Coins", upgrades).gameObject.AddComponent<DisplayCoins>();
        Upgrade(upgrade, "PlayerLife", 0);
        foreach (string key in new[] { "EarthForm", "WaterForm", "FireForm" }) Upgrade(upgrade, key, 1);
        foreach (string key in new[] { "AdditionalCoins", "DoubleDamage", "Ethereality", "Regen", "CoinCollision" }) Upgrade(upgrade, key, 2);
        Upgrade(upgrade, "Charge", 3);

        // Abilities: one equip button per form (id as AbilityEquipController orders them).
        string[] forms = { "Earth Form", "Water Form", "Fire Form" };
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Button("Ability-" + i, abilities);
            button.AddComponent<AudioSource>();
            AbilityEquipController equip = button.AddComponent<AbilityEquipController>();
            equip.id = i;
            equip.text = Label("AbilityStatus-" + i, button.transform);
            equip.image = button.GetComponent<Image>();
            equip.promptObject = prompt;
            equip.textTitle = forms[i];
            equip.textDescription = "Equip " + forms[i] + " to use it in a run.";
        }

        // Control layouts: a prompt to choose, then a message.
        for (int i = 0; i < 2; i++)
        {
            GameObject button = Button("Layout-" + i, layouts);
            Label("LayoutText-" + i, button.transform, "Control Layout " + (i + 1));
            ControlLayoutSelector selector = button.AddComponent<ControlLayoutSelector>();
            selector.layoutId = i;
            selector.promptObject = prompt;
            selector.messageObject = message;
            selector.textTitle = "Control Layout " + (i + 1);
            selector.textDescription = i == 0 ? "Up and down buttons on the left, elements on the right."
                : "Up and down buttons on the right, elements on the left.";
        }

        // Rewarded ad and the views left today.
        AdsController ad = ads.gameObject.AddComponent<AdsController>();
        ad.zoneId = "rewardedVideo";
        ad.coinReward = 100;
        ad.messageObject = message;
        Label("WatchAdText", Button("WatchAd", ads, Calls(ad, "ShowRewardAd")).transform, "Watch an ad for 100 coins");
        Label("AdViews", ads).gameObject.AddComponent<ShowAdViews>();

        // Google Play: the signed-out panel holds SignIn, the signed-in one the rest.
        GooglePlayController play = googlePlay.gameObject.AddComponent<GooglePlayController>();
        play.messageObject = message;
        AccountController signedOut = Obj("SignedOut", googlePlay).AddComponent<AccountController>();
        signedOut.forLogIn = true;
        signedOut.userInterfaces = new[] { Button("SignIn", signedOut.transform, Calls(play, "SignIn")) };
        Label("SignInText", signedOut.userInterfaces[0].transform, "Sign in to Google Play");
        AccountController signedIn = Obj("SignedIn", googlePlay).AddComponent<AccountController>();
        signedIn.userInterfaces = new[]
        {
            Button("SignOut", signedIn.transform, Calls(play, "SignOut")),
            Button("ScoreLeaderboard", signedIn.transform, Calls(play, "ShowScoreLeaderboard")),
            Button("ComboLeaderboard", signedIn.transform, Calls(play, "ShowComboLeaderboard")),
            Button("Achievements", signedIn.transform, Calls(play, "ShowAchievements")),
        };
        foreach (GameObject button in signedIn.userInterfaces) Label(button.name + "Text", button.transform, button.name);

        // Options: mute (images [0] muted, [1] sound on) and clear data.
        GameObject mute = Button("Mute", options);
        mute.AddComponent<AudioSource>();
        MuteAudio muteAudio = mute.AddComponent<MuteAudio>();
        muteAudio.text = Label("MuteText", mute.transform, "Sound");
        muteAudio.image = new[] { Obj("Muted", mute.transform).AddComponent<Image>(), Obj("SoundOn", mute.transform).AddComponent<Image>() };
        ClearData clear = options.gameObject.AddComponent<ClearData>();
        Label("ClearDataText", Button("ClearData", options, Calls(clear, "ClearAllData")).transform, "Clear data");
    }

    // A button that starts a run in the Game scene and plays the menu's exit transition.
    static void RunLoader(GameObject button, CanvasTransition transition, int gameMode, int world, int level)
    {
        SceneLoader loader = button.AddComponent<SceneLoader>();
        loader.scene = "Game";
        loader.startsRun = true;
        loader.gameMode = gameMode;
        loader.world = world;
        loader.level = level;
        button.AddComponent<MenuExit>().canvas = transition;
    }

    // kind: 0 life, 1 ability, 2 power-up, 3 charge (UpgradeController's four purchases).
    static void Upgrade(UpgradeController upgrade, string key, int kind)
    {
        Transform panel = upgrade.transform;
        DisplayPrice price = Label("Price-" + key, panel).gameObject.AddComponent<DisplayPrice>();
        price.text = price.GetComponent<Text>();
        price.key = key;
        price.isPlayerLife = kind == 0;
        price.isAbility = kind == 1;
        price.isPowerUp = kind == 2;
        price.isCharge = kind == 3;
        DisplayLevel level = Label("Level-" + key, panel).gameObject.AddComponent<DisplayLevel>();
        level.text = level.GetComponent<Text>();
        level.key = key;
        level.isCharge = kind == 3;
        string[] purchases = { "PurchaseLife", "PurchaseAbility", "PurchasePowerUp", "PurchaseCharge" };
        Button("Buy-" + key, panel, Calls(upgrade, purchases[kind], kind == 1 || kind == 2 ? key : null));
    }

    // The confirm prompt: image, title, description, Accept (its children's Texts take the label) and Decline.
    static GameObject PromptPrefab()
    {
        GameObject prompt = Host.Prefab("Prompt");
        MessagePromptController controller = prompt.AddComponent<MessagePromptController>();
        controller.image = Obj("PromptImage", prompt.transform).AddComponent<Image>();
        controller.textTitle = Label("PromptTitle", prompt.transform);
        controller.textDescription = Label("PromptDescription", prompt.transform);
        ConfirmController confirm = prompt.AddComponent<ConfirmController>();
        confirm.acceptButton = Button("Accept", prompt.transform, Calls(confirm, "Accept"));
        Label("AcceptText", confirm.acceptButton.transform);
        Label("DeclineText", Button("Decline", prompt.transform, Calls(confirm, "Decline")).transform, "DECLINE");
        return prompt;
    }

    // The message box: its Text and an OK button that closes it.
    static GameObject MessagePrefab()
    {
        GameObject message = Host.Prefab("Message");
        MessageUIController controller = message.AddComponent<MessageUIController>();
        controller.text = new[] { Label("MessageText", message.transform) };
        Label("OKText", Button("OK", message.transform, Calls(controller, "DestroyMessage")).transform, "OK");
        return message;
    }
}

// Leaving the menu sets CanvasTransition.willExit. A Unity OnClick can set that field; a Call only
// calls methods, so this does it on the tap, unless the level's SceneLoader is disabled (locked).
public class MenuExit : MonoBehaviour, IPointerDownHandler
{
    public CanvasTransition canvas;

    public void OnPointerDown(PointerEventData data)
    {
        if (GetComponent<SceneLoader>().enabled) canvas.willExit = true;
    }
}
