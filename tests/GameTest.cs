using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes through the example's own commands, from a fresh save
// folder, cleared saved values and a seeded Random; it fails if the engine logged an error that it
// did not expect.
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly Session session;
    protected int expectedErrors;

    protected GameTest()
    {
        Advertisement.Result = ShowResult.Finished;
        Host.Log = message => { };
        Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Host.PersistentDataPath);
        Quit();
        UnityEngine.Random.InitState(7);
        session = new Session(output);
    }

    // The app ends: the engine, the sign-in service and the game's memory start anew; the save
    // folder stays.
    void Quit()
    {
        Host.Reset();
        PlayGamesPlatform.Reset();
        SaveLoadManager.objectsList = null;
        DataManager.IntegerValues.Clear();
        DataManager.FloatValues.Clear();
        DataManager.StringValues.Clear();
        DataManager.BooleanValues.Clear();
        Scenes.Register();
    }

    // The app starts again from what it saved, on the Menu.
    protected void Restart()
    {
        Assert.Equal(0, Host.ErrorCount);
        Quit();
        Load("Menu");
    }

    public void Dispose()
    {
        Directory.Delete(Host.PersistentDataPath, true);
        Assert.True(Host.ErrorCount == expectedErrors, string.Join("\n", Host.Errors));
    }

    // Loads a scene as the engine does at start, and lets its first frame run.
    protected void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Frame();
    }

    // Stores saved values that the game reads at start, then loads the Game scene.
    protected void StartRun(int gameMode, int world, int level, params (string key, int value)[] saved)
    {
        DataManager.SetInt("GameMode", gameMode);
        DataManager.SetInt("World", world);
        DataManager.SetInt("Level", level);
        foreach (var (key, value) in saved) DataManager.SetInt(key, value);
        Load("Game");
    }

    // Types the commands; returns what they printed.
    protected string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands) session.Execute(command);
        return output.ToString();
    }

    // What the screen shows: one line per Text, bar and object on the road.
    protected string Screen() => Run("show");

    // The fill that the screen shows for a bar ("0.50"), or null while it is hidden.
    protected string Bar(string name) => Screen().Split('\n').Where(l => l.StartsWith(name + " bar: "))
        .Select(l => l.Substring(name.Length + 6).Trim()).FirstOrDefault();

    // Steps the game (0.1 s at a time unless told), doing the action before each step, until the
    // condition holds or the time is up; says whether it holds.
    protected bool Until(Func<bool> done, float seconds = 30, Action each = null, float step = 0.1f)
    {
        for (int i = 0; i < seconds / step && !done(); i++)
        {
            each?.Invoke();
            Run(FormattableString.Invariant($"wait {step}"));
        }
        return done();
    }

    // The text an active Text of that name shows, or null.
    protected static string Shown(string name) => Session.Find(name)?.GetComponent<UnityEngine.UI.Text>()?.text;

    protected static T Live<T>(string name) where T : Component => Session.Find(name)?.GetComponent<T>();

    // A value as the save file holds it (0 when absent), read without touching the game's memory.
    protected static int Saved(string key)
    {
        SaveLoadManager.Load();
        var integers = (System.Collections.Generic.Dictionary<string, int>)SaveLoadManager.objectsList?[0];
        return integers != null && integers.TryGetValue(key, out int value) ? value : 0;
    }
}
