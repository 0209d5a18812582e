/*
 * An entity pointing by URL at one media file for a game.
 */
namespace com.jalvaria.core.entities.game
{
    public class GameMedia : AbstractEntity
    {
        public string mediaUrl { get; set; }
    }
}
