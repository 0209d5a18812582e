/*
 * Holds one priority per game type, eight in all, each defaulting to C. The spot game has an entry
 * here although BasePrices carries no spot boost price.
 */
using com.jalvaria.core.entities.game;

namespace Assets.AppEntities
{

    class GameTypePriorities
    {
        public GameTypePriority slingShotGameTypePriority = GameTypePriority.C;
        public GameTypePriority oneHandedBanditGamePriority = GameTypePriority.C;
        public GameTypePriority swapGamePriority = GameTypePriority.C;
        public GameTypePriority rubberGamePriority = GameTypePriority.C;
        public GameTypePriority findDifferenceGamePriority = GameTypePriority.C;
        public GameTypePriority blockGamePriority = GameTypePriority.C;
        public GameTypePriority spotGamePriority = GameTypePriority.C;
        public GameTypePriority matchMakingMemoryGamePriority = GameTypePriority.C;
    }
}
