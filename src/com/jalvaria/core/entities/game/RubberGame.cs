/*
 * Game type that carries a question for the player to answer.
 */
namespace com.jalvaria.core.entities.game
{
    public class RubberGame : Game
    {
        public GameQuestion question { get; set; }
    }
}
