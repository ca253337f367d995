// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): the rewarded-video calls that
// Ads_UnityRewarded makes. No ad network: once initialised a video is always ready, and showing
// one reports that the person watched it to the end (Finished). Every call prints one line.
// Written from how the game's scripts call it; not the vendor's code.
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
        private static bool initialized;

        public static void Initialize(string gameId)
        {
            Console.WriteLine("[Unity Ads] Initialize " + gameId);
            initialized = true;
        }

        /// <summary>True once Initialize has been called, for any placement.</summary>
        public static bool IsReady(string placementId)
        {
            Console.WriteLine("[Unity Ads] IsReady " + placementId + " -> " + (initialized ? "true" : "false"));
            return initialized;
        }

        /// <summary>
        /// Calls options.resultCallback with Finished; Failed when Initialize was never called.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = initialized ? ShowResult.Finished : ShowResult.Failed;
            Console.WriteLine("[Unity Ads] Show " + placementId + " -> " + result
                + (initialized ? "" : " (not initialised)"));
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }
}
