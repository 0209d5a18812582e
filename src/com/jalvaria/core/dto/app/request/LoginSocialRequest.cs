/*
 * Wraps one LoginSocialAction with a list of further actions of any kind sent alongside it.
 */
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;

namespace com.jalvaria.core.dto.app.request
{
    public class LoginSocialRequest
    {
        public LoginSocialAction action { get; set; }
        public List<AbstractAppAction> nonStrictActions { get; set; }
    }
}
