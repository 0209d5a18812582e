// Stands in for the Adjust SDK's AdjustEvent: an event named by its dashboard token.
namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public readonly string eventToken;

        public AdjustEvent(string eventToken)
        {
            this.eventToken = eventToken;
        }
    }
}
