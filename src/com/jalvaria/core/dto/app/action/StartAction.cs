/*
 * Carries a sync timestamp beside the common action fields.
 */
namespace com.jalvaria.core.dto.app.action
{
    public class StartAction : AbstractAppAction
    {
        public long syncTimestamp { get; set; }
    }
}
