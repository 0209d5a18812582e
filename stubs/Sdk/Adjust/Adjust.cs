// Stands in for the Adjust SDK's static entry point (com.adjust.sdk.Adjust): no attribution service is
// reached; tracked events are recorded in TrackedEvents, in order.
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public class Adjust
    {
        /// <summary>Every event passed to trackEvent, oldest first (stand-in record).</summary>
        public static readonly List<AdjustEvent> TrackedEvents = new List<AdjustEvent>();

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            lock (TrackedEvents)
            {
                TrackedEvents.Add(adjustEvent);
            }
        }
    }
}
