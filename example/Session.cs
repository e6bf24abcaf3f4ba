/*
 * Turns typed lines into Host actions and prints what the screen shows. Execute takes the first
 * word as the command and passes the trimmed rest as its argument. The ad and signin commands only
 * set the answers Advertisement and PlayGamesPlatform will give later. Click, tap and key each end
 * with Host.Frame, so the next command sees their effects. Find picks objects by name, and Show
 * lists visible texts, fill bars, the volume and, in a run, the player and what is around it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The commands a user types, one a line; what the screen shows is written to the output.
public class Session
{
    readonly TextWriter output;

    public Session(TextWriter output)
    {
        this.output = output;
        // Text that PlayGamesPlatform displays goes to this same output, so it shows up next to
        // the command replies.
        PlayGamesPlatform.Display = output.WriteLine;
    }

    // Runs one command; false once the session ends.
    public bool Execute(string line)
    {
        // Splits only once, so a name containing spaces stays whole; "click Buy-Regen" gives the
        // command "click" and the argument "Buy-Regen".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // A blank line does nothing and keeps the session running.
        if (words.Length == 0) return true;
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "1.5" parse the same on every locale; a bad number
                // prints a hint and the session goes on.
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    return Say("wait takes a number of seconds");
                Host.Step(seconds);
                return true;
            case "click":
                return Click(argument);
            case "tap":
                return Tap(argument);
            case "key":
                Host.PressKey(argument);
                Host.Frame();
                return true;
            case "show":
                Show();
                return true;
            case "ad":
                // Parsing ignores case, so "Finished" and "finished" both work.
                if (!Enum.TryParse(argument, true, out ShowResult result)) return Say("ad takes finished, skipped or failed");
                Advertisement.Result = result;
                return Say("Ads now answer " + result);
            case "signin":
                if (argument != "ok" && argument != "fail") return Say("signin takes ok or fail");
                PlayGamesPlatform.SignInFails = argument == "fail";
                return Say("Sign-in now " + (argument == "ok" ? "succeeds" : "fails"));
            case "quit":
                Host.Quit();
                // Only quit returns false, which ends the read loop in Main; the end of input ends
                // it too.
                return false;
            default:
                return Say("Unknown command: " + words[0] + " (wait S, click NAME, tap NAME, key K, show, ad R, signin R, quit)");
        }
    }

    bool Say(string text)
    {
        output.WriteLine(text);
        return true;
    }

    // The live, active object of that name (a clone answers to its prefab's name), newest first.
    public static GameObject Find(string name)
    {
        // Takes the last match in Host.SceneObjects; inactive objects are skipped, and a clone
        // named "Prompt(Clone)" answers to "Prompt".
        return Host.SceneObjects.Where(o => o.activeInHierarchy && (o.name == name || o.name == name + "(Clone)")).LastOrDefault();
    }

    // A tap on a UI element: its pointer-down handlers, then its OnClick calls; the frame then ends.
    bool Click(string name)
    {
        GameObject target = Find(name);
        if (target == null) return Say("Nothing named " + name + " to click");
        // Pointer-down handlers such as SceneLoader and MenuExit run before the OnClick calls, in
        // the same order as a real button.
        Host.Click(target);
        OnClick onClick = target.GetComponent<OnClick>();
        if (onClick != null) onClick.Invoke();
        Host.Frame();
        return true;
    }

    // A touch on the screen where the object is: the scene's raycast sees it on the next frame,
    // and the full-screen touch panel gets the pointer-down, as on a device.
    bool Tap(string name)
    {
        GameObject target = Find(name);
        if (target == null) return Say("Nothing named " + name + " to tap");
        // Converts the object's world position to screen pixels, so the touch lands where the
        // object is drawn.
        Vector2 point = Host.ScreenPoint(target.transform.position);
        Host.Touch(point);
        GameObject panel = Find("TouchPanel");
        // The touch panel is used only when it exists and its TouchController is enabled.
        if (panel != null && panel.GetComponent<TouchController>().enabled)
            panel.GetComponent<TouchController>().OnPointerDown(new PointerEventData { position = point });
        Host.Frame();
        return true;
    }

    void Show()
    {
        output.WriteLine("--- " + Host.CurrentScene + " at " + Time.timeSinceLevelLoad.ToString("0.00", CultureInfo.InvariantCulture) + " s ---");
        foreach (GameObject o in Host.SceneObjects.Where(o => o.activeInHierarchy))
        {
            Text text = o.GetComponent<Text>();
            // Empty or disabled texts are skipped, and line breaks become " | " so each object
            // stays on one output line.
            if (text != null && text.enabled && text.text != "")
                output.WriteLine(o.name + ": " + text.text.Replace("\n\n", " | ").Replace("\n", " | "));
            Image image = o.GetComponent<Image>();
            // An image whose name ends in "Fill" is reported as a bar under that name minus the
            // last four letters.
            if (image != null && image.enabled && o.name.EndsWith("Fill"))
                output.WriteLine(o.name.Substring(0, o.name.Length - 4) + " bar: " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        }
        output.WriteLine("Sound volume: " + AudioListener.volume.ToString("0.0", CultureInfo.InvariantCulture));
        GameObject player = GameObject.FindWithTag("Player");
        // With no Player, for example in the menu, the report stops after the volume.
        if (player == null) return;
        PlayerController playerController = player.GetComponent<PlayerController>();
        output.WriteLine("Player: lane " + playerController.getCurrentLane() + ", " + Scenes.elementNames[playerController.getCurrentElement()].ToLower());
        // The boss and the enemies wherever they are (the dialogs keep their own), then what lies on
        // the road.
        GameObject road = GameObject.FindWithTag("WorldObjects");
        // A missing road gives an empty range, so no road children are listed.
        var children = Enumerable.Range(0, road == null ? 0 : road.transform.childCount).Select(i => road.transform.GetChild(i).gameObject);
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("Boss").Concat(GameObject.FindGameObjectsWithTag("Enemy")).Concat(children).Where(o => o.activeSelf))
        {
            LaneController lane = item.GetComponent<LaneController>();
            // Player z minus item z: a player at 0 and an item at -12 gives "12.0 ahead".
            float ahead = player.transform.position.z - item.transform.position.z;
            string kind = item.CompareTag("Boss") ? "Boss: " : item.CompareTag("Enemy") ? "Enemies: " : "WorldObjects: ";
            output.WriteLine(kind + item.name + (lane != null ? " lane " + lane.getCurrentLane() : "")
                + ", " + ahead.ToString("0.0", CultureInfo.InvariantCulture) + " ahead");
        }
    }
}
