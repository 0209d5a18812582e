/*
 * A point with float x and y coordinates.
 */
namespace com.jalvaria.core.entities.match
{
    public class AnsweredPosition
    {
        public float x { get; set; }
        public float y { get; set; }
    }
}
