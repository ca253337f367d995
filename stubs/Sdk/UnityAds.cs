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

        /// <summary>
        /// Test hook, set only by tests: the result the next Show reports, used once and then
        /// cleared. Null (the default) means Finished.
        /// </summary>
        public static ShowResult? NextResult;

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
        /// Calls options.resultCallback with Finished, or with NextResult when a test set it;
        /// Failed when Initialize was never called.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result;
            if (!initialized)
            {
                result = ShowResult.Failed;
            }
            else
            {
                result = NextResult ?? ShowResult.Finished;
                NextResult = null;
            }
            Console.WriteLine("[Unity Ads] Show " + placementId + " -> " + result
                + (initialized ? "" : " (not initialised)"));
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }
}
