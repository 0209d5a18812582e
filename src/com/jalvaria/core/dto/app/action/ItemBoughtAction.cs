/*
 * Reports one bought Item beside the common action fields.
 */
using com.jalvaria.core.entities.item;

namespace com.jalvaria.core.dto.app.action
{
    public class ItemBoughtAction : AbstractAppAction
    {
        public Item item { get; set; }
    }
}
