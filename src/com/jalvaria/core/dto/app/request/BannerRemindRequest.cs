/*
 * Wraps one action of any AbstractAppAction subclass with a list of further actions sent alongside
 * it.
 */
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;

namespace com.jalvaria.core.dto.app.request
{
    public class BannerRemindRequest
    {
        public AbstractAppAction action { get; set; }
        public List<AbstractAppAction> nonStrictActions { get; set; }
    }
}
