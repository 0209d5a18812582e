/*
 * Social login with the account's uid and access token strings.
 */
namespace com.jalvaria.core.dto.app.action
{
    public class LoginSocialAction : AbstractAppAction
    {
        public string uid { get; set; }
        public string accessToken { get; set; }
    }
}
