/*
 * Requests password recovery for a single email address.
 */
namespace com.jalvaria.core.dto.app.action
{
    public class PasswordForgotAction : AbstractAppAction
    {
        public string email { get; set; }
    }
}
