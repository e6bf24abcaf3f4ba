// Stand-in for the Google Play Games sign-in service (GooglePlayGames). No server is reached:
// Authenticate signs in unless SignInFails is set, and while signed in the reported scores and
// achievement progress are kept here; the two "UI" calls hand a text of them to Display.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

        // The setting: sign-in succeeds unless the host or a test sets this.
        public static bool SignInFails;
        // Where the leaderboard and achievements screens go (the example prints them).
        public static Action<string> Display = Console.WriteLine;

        public bool Authenticated { get; private set; }
        public readonly Dictionary<string, List<long>> Scores = new Dictionary<string, List<long>>();
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) { }

        public static void Activate() { }

        // A fresh, signed-out service with nothing reported (between tests).
        public static void Reset()
        {
            Instance = new PlayGamesPlatform();
            SignInFails = false;
        }

        public void Authenticate(Action<bool> callback)
        {
            Authenticated = !SignInFails;
            callback(Authenticated);
        }

        public void SignOut()
        {
            Authenticated = false;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (Authenticated)
            {
                if (!Scores.ContainsKey(board)) Scores[board] = new List<long>();
                Scores[board].Add(score);
            }
            callback(Authenticated);
        }

        public void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            if (Authenticated)
            {
                Achievements.TryGetValue(achievement, out double old);
                Achievements[achievement] = Math.Max(old, progress);
            }
            callback(Authenticated);
        }

        // Steps are kept as they add up; the stand-in has no step targets.
        public void IncrementAchievement(string achievement, int steps, Action<bool> callback)
        {
            if (Authenticated)
            {
                Achievements.TryGetValue(achievement, out double old);
                Achievements[achievement] = old + steps;
            }
            callback(Authenticated);
        }

        public void ShowLeaderboardUI(string board)
        {
            Scores.TryGetValue(board, out List<long> scores);
            Display("Leaderboard " + board + ": " + (scores == null ? "no scores" : string.Join(", ", scores.OrderByDescending(s => s))));
        }

        public void ShowAchievementsUI()
        {
            Display("Achievements: " + (Achievements.Count == 0 ? "none" : string.Join(", ", Achievements.Select(a => a.Key + " " + a.Value))));
        }
    }
}
