/*
 * Reports one looted Item keyed to a game result id, as BoostSpentAction is.
 */
using com.jalvaria.core.entities.item;

namespace com.jalvaria.core.dto.app.action
{
    public class ItemLootedAction : AbstractAppAction
    {
        public Item item { get; set; }
        public string gameResultId { get; set; }
    }
}
