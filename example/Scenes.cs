using UnityEngine;
using UnityEngine.UI;

// Builds the Menu and Game scenes in code, as the Unity scene files would have held them.
public static partial class Scenes
{
    public static void Register()
    {
        // A runner is played in landscape.
        Host.ScreenWidth = 1920;
        Host.ScreenHeight = 1080;
        Host.RegisterScene("Menu", BuildMenu);
        Host.RegisterScene("Game", BuildGame);
    }

    // A scene object (or, under a prefab, part of that prefab).
    public static GameObject Obj(string name, Transform parent = null, string tag = null)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null) gameObject.transform.SetParent(parent);
        if (tag != null) gameObject.tag = tag;
        return gameObject;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    // A UI button: an Image, and the calls its OnClick makes.
    public static GameObject Button(string name, Transform parent, params Call[] onClick)
    {
        GameObject button = Obj(name, parent);
        button.AddComponent<Image>();
        if (onClick.Length > 0) button.AddComponent<OnClick>().calls.AddRange(onClick);
        return button;
    }

    public static Call Calls(Object target, string method, string argument = null)
    {
        return new Call { target = target, method = method, argument = argument };
    }
}
