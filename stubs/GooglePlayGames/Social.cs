// Stand-in for UnityEngine.Social, the sign-in service's front: every call goes to the Google Play
// Games stand-in (PlayGamesPlatform.Instance).
using System;
using GooglePlayGames;

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated { get { return PlayGamesPlatform.Instance.Authenticated; } }

        public void Authenticate(Action<bool> callback)
        {
            PlayGamesPlatform.Instance.Authenticate(callback);
        }
    }

    /// <summary>
    /// Calls reach Play Games even without Activate; Unity's Social uses Play Games only after
    /// PlayGamesPlatform.Activate.
    /// </summary>
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            PlayGamesPlatform.Instance.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            PlayGamesPlatform.Instance.ReportProgress(achievement, progress, callback);
        }

        public static void ShowAchievementsUI()
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
    }
}
