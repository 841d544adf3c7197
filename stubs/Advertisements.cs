// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network here. Ads are ready once
// Initialize was called; Show prints a line and reports a rewarded video as watched to the end.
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
        static bool initialized;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady(string placementId = null) => initialized;

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            Console.WriteLine("Ad shown: " + (placementId ?? "video"));
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
