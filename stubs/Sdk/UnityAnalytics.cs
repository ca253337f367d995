// Stand-in for Unity Analytics (UnityEngine.Analytics): the two calls AnalyticsManager makes.
// Nothing is sent anywhere; each call prints one line with the event and its data.
// Written from how the game's scripts call it; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var line = new StringBuilder("[Unity Analytics] CustomEvent ").Append(customEventName);
            if (eventData != null)
            {
                foreach (KeyValuePair<string, object> pair in eventData)
                    line.Append(' ').Append(pair.Key).Append('=')
                        .Append(Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            Console.WriteLine(line.ToString());
        }

        public static void Transaction(string productId, decimal amount, string currency)
        {
            Console.WriteLine("[Unity Analytics] Transaction " + productId + " "
                + amount.ToString(CultureInfo.InvariantCulture) + " " + currency);
        }
    }
}
