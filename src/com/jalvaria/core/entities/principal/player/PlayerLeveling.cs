/*
 * Holds one integer score per mini-game for a player as plain get/set properties on an
 * AbstractEntity subtype, with no logic; each score reads 0 until set.
 */
using System.Xml.Serialization;

namespace com.jalvaria.core.entities.principal.player
{
    public class PlayerLeveling : AbstractEntity
    {
        public int scoreInSwapGame { get; set; }
        public int scoreInBlockGame { get; set; }
        public int scoreInSpotGame { get; set; }
        public int scoreInRubberGame { get; set; }
        public int scoreInMatchMakingMemoryGame { get; set; }
        public int scoreInOneHandedBanditGame { get; set; }
        public int scoreInFindDifferencesGame { get; set; }
        public int scoreInSlingShotGame { get; set; }
    }
}
