/*
 * Pairs the media a game shows with the banner that goes with it.
 */
using com.jalvaria.core.entities.principal.customer;

namespace com.jalvaria.core.entities.game
{
    public class GameMediaTargeting
    {
        public GameMedia gameMedia { get; set; }
        public Banner banner { get; set; }
    }
}
