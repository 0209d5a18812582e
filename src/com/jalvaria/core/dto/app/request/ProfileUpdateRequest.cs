/*
 * Wraps one ProfileUpdateAction with a list of further actions of any kind sent alongside it.
 */
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;

namespace com.jalvaria.core.dto.app.request
{
    public class ProfileUpdateRequest
    {
        public ProfileUpdateAction action { get; set; }
        public List<AbstractAppAction> nonStrictActions { get; set; }
    }
}
