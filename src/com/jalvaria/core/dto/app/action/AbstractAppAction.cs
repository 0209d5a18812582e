/*
 * Base of every app action: each one carries the app version, IP address, session id, a numeric
 * timestamp and the network type beside its own fields.
 */
using com.jalvaria.core.entities.principal.player;

namespace com.jalvaria.core.dto.app.action
{
    public abstract class AbstractAppAction
    {
        public string appVersion { get; set; }
        public string ipAddress { get; set; }
        public string sessionId { get; set; }
        public long timestamp { get; set; }
        public NetworkType networkType { get; set; }
    }
}
