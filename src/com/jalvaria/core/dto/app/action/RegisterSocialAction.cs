/*
 * Registration through a SocialAccount with the chosen uname, first and last names, an optional
 * birthday, a required gender and the same syncTimestamp field as RegisterAction.
 */
using System;
using com.jalvaria.core.entities.principal.player;
using com.jalvaria.core.entities.social;

namespace com.jalvaria.core.dto.app.action
{
    public class RegisterSocialAction : AbstractAppAction
    {
        public SocialAccount socialAccount { get; set; }
        public string uname { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public DateTime? birthday { get; set; }
        public Sex gender { get; set; }
        public long syncTimestamp { get; set; }
    }
}
