/*
 * Carries only an email address beside the common action fields.
 */
namespace com.jalvaria.core.dto.app.action
{
    public class SaltAction : AbstractAppAction
    {
        public string email { get; set; }
    }
}
