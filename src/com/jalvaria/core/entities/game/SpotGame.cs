/*
 * Game type with a question; GameServer gives it video media, not an image.
 */
namespace com.jalvaria.core.entities.game
{
    public class SpotGame : Game
    {
        public GameQuestion question { get; set; }
    }
}
