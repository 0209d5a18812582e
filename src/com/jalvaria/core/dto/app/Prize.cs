/*
 * One prize entry: an amount together with its type, held as free text.
 */
namespace com.jalvaria.core.dto.app
{
    public class Prize
    {
        public int amount { get; set; }
        public string type { get; set; }
    }
}
