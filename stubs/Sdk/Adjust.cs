// Stand-in for the Adjust SDK (com.adjust.sdk): the event tracking AnalyticsManager does.
// Nothing is sent anywhere; each tracked event prints one line with its token.
// Written from how the game's scripts call it; not the vendor's code.
using System;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        internal string eventToken;

        public AdjustEvent(string eventToken)
        {
            this.eventToken = eventToken;
        }
    }

    public static class Adjust
    {
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            Console.WriteLine("[Adjust] trackEvent " + (adjustEvent == null ? "(null)" : adjustEvent.eventToken));
        }
    }
}
