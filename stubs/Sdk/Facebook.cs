// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the calls FacebookManager makes.
// Init succeeds at once (no login, no network) and calls back; app events and purchases print
// one line each and are sent nowhere.
// Written from how the game's scripts call it; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        private static bool initialized;

        public static bool IsInitialized { get { return initialized; } }

        /// <summary>Initialises and then calls onInitComplete (when given).</summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
        {
            Console.WriteLine("[Facebook] Init");
            initialized = true;
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void ActivateApp()
        {
            Console.WriteLine("[Facebook] ActivateApp" + NotInitializedNote());
        }

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            var line = new StringBuilder("[Facebook] LogAppEvent ").Append(logEvent);
            if (valueToSum.HasValue)
                line.Append(" value=").Append(valueToSum.Value.ToString(CultureInfo.InvariantCulture));
            AppendParameters(line, parameters);
            Console.WriteLine(line.Append(NotInitializedNote()).ToString());
        }

        public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters)
        {
            var line = new StringBuilder("[Facebook] LogPurchase ")
                .Append(logPurchase.ToString(CultureInfo.InvariantCulture)).Append(' ').Append(currency);
            AppendParameters(line, parameters);
            Console.WriteLine(line.Append(NotInitializedNote()).ToString());
        }

        private static void AppendParameters(StringBuilder line, Dictionary<string, object> parameters)
        {
            if (parameters == null)
                return;
            foreach (KeyValuePair<string, object> pair in parameters)
                line.Append(' ').Append(pair.Key).Append('=')
                    .Append(Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
        }

        private static string NotInitializedNote()
        {
            return initialized ? "" : " (FB.Init not called yet)";
        }
    }
}
