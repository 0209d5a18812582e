/*
 * Sends a Device with a portAccount flag and a sync timestamp; DeviceRequest carries it.
 */
using com.jalvaria.core.entities.principal.player;

namespace com.jalvaria.core.dto.app.action
{
    public class DeviceAction : AbstractAppAction
    {
        public bool portAccount { get; set; }
        public Device device { get; set; }
        public long syncTimestamp { get; set; }
    }
}
