/*
 * An item with flags for whether it was bought and whether used.
 */
namespace com.jalvaria.core.entities.item
{
    public class Ticket : Item
    {
        public bool bought { get; set; }
        public bool used { get; set; }
    }
}
