/*
 * Email login carrying the email and hashedPassword strings as given.
 */
namespace com.jalvaria.core.dto.app.action
{
    public class LoginAction : AbstractAppAction
    {
        public string email { get; set; }
        public string hashedPassword { get; set; }
    }
}
