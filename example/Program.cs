using System;
using System.IO;
using UnityEngine;

// The start: plays the host's part. Loads the Menu scene and runs the commands read on standard
// input, one a line.
public static class Program
{
    public static void Main()
    {
        string saves = Environment.GetEnvironmentVariable("RUNNER_SAVE_DIR");
        if (string.IsNullOrEmpty(saves))
            saves = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-saves");
        Directory.CreateDirectory(saves);
        Host.PersistentDataPath = saves;
        Scenes.Register();
        Host.LoadScene("Menu");
        Host.Frame();
        Console.WriteLine("Menu loaded (saves in " + saves + "). Commands: wait S, click NAME, tap NAME, key K, show, ad finished|skipped|failed, signin ok|fail, quit");
        Session session = new Session(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && session.Execute(line))
        {
        }
    }
}
