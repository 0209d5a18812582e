/*
 * A played game's outcome: canceled and success flags, a score and the answer given.
 */
namespace com.jalvaria.core.entities.match
{
    public class GameResult : AbstractEntity
    {
        public bool canceled { get; set; }
        public int score { get; set; }
        public GameAnswer answer { get; set; }
        public bool successful { get; set; }
    }
}
