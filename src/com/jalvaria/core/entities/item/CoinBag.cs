/*
 * An item that holds a number of coins.
 */
namespace com.jalvaria.core.entities.item
{
    public class CoinBag : Item
    {
        public int coins { get; set; }
    }
}
