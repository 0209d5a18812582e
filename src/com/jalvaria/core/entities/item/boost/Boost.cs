/*
 * Abstract base of boosts: an automatic flag plus total and remaining game counts.
 */
namespace com.jalvaria.core.entities.item.boost
{
    public abstract class Boost : Item
    {
        public bool automatic { get; set; }
        public int gameAmount { get; set; }
        public int remainingGames { get; set; }
    }
}
