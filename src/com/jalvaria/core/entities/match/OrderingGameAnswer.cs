/*
 * A game answer holding its orders encoded in a single string.
 */
namespace com.jalvaria.core.entities.match
{
    public class OrderingGameAnswer : GameAnswer
    {
        public string orders { get; set; }
    }
}
