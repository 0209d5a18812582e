/*
 * A player entity with a single boolean flag, manual, and no behavior.
 */
using System.Xml.Serialization;

namespace com.jalvaria.core.entities.principal.player
{
    public class PlayerLottery : AbstractEntity
    {
        public bool manual { get; set; }
    }
}
