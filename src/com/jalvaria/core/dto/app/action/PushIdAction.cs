/*
 * Sends a single push id string beside the common action fields.
 */
namespace com.jalvaria.core.dto.app.action
{
    public class PushIdAction : AbstractAppAction
    {
        public string pushId { get; set; }
    }
}
