/*
 * A 2D point; GameServer fills it with fractions between 0 and 1.
 */
namespace com.jalvaria.core.entities.game
{
    public class Position
    {
        public float x { get; set; }
        public float y { get; set; }
    }
}
