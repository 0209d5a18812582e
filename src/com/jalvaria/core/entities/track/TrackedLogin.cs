/*
 * Records one login attempt: the nullable login method, whether it succeeded, and a flag named
 * extrangeBehaviour.
 */
using com.jalvaria.core.entities.principal.player;
using System.Xml.Serialization;


namespace com.jalvaria.core.entities.track
{
    public class TrackedLogin : TrackableAppItem
    {
        public LoginMethod? loginMethod { get; set; }
        public bool extrangeBehaviour { get; set; }
        public bool succeeded { get; set; }
    }
}
