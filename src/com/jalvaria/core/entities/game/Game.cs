/*
 * Abstract base of all game types, holding their media and banner.
 */
namespace com.jalvaria.core.entities.game
{
    public abstract class Game : AbstractEntity
    {
        public GameMediaTargeting gameMediaTargeting { get; set; }
    }
}
