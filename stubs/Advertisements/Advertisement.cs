// Stand-in for the ad service (UnityEngine.Advertisements). No ad network is reached: an ad is
// ready at once and "showing" it answers the callback with the result that Result holds.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // The setting: Finished unless the host or a test sets Skipped or Failed.
        public static ShowResult Result = ShowResult.Finished;

        public static bool IsReady(string zoneId)
        {
            return true;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            options.resultCallback?.Invoke(Result);
        }
    }
}
