/*
 * Empty abstract base for the answer types held by a GameResult.
 */
namespace com.jalvaria.core.entities.match
{
    public abstract class GameAnswer
    {
    }
}
