/*
 * Reports one found Item, together with the id of the quest it belongs to.
 */
using com.jalvaria.core.entities.item;

namespace com.jalvaria.core.dto.app.action
{
    public class ItemFoundAction : AbstractAppAction
    {
        public Item item { get; set; }
        public string questId { get; set; }
    }
}
