/*
 * Reports a game by id with its GameResult, plus the boosts spent and items looted in it; each of
 * those is a full action with its own common fields.
 */
using System.Collections.Generic;
using com.jalvaria.core.entities.match;

namespace com.jalvaria.core.dto.app.action
{
    public class EvaluateGameAction : AbstractAppAction
    {
        public string gameId { get; set; }
        public GameResult gameResult { get; set; }
        public List<BoostSpentAction> spentBoosts { get; set; }
        public List<ItemLootedAction> lootedItems { get; set; }
    }
}
