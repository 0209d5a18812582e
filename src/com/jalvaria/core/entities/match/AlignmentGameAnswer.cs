/*
 * A game answer holding its offsets encoded in a single string.
 */
namespace com.jalvaria.core.entities.match
{
    public class AlignmentGameAnswer : GameAnswer
    {
        public string offsets { get; set; }
    }
}
