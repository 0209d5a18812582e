/*
 * Holds default integer prices for seven game boosts and a ticket; each new instance starts from
 * these values, which stay publicly writable.
 */
namespace Assets.AppEntities
{
    class BasePrices
    {
        public int slingShotGameBoost = 10;
        public int oneHandedBanditGameBoost = 20;
        public int swapGameBoost = 30;
        public int rubberGameBoost = 20;
        public int findDifferencesGameBoost = 10;
        public int blockGameBoost = 60;
        public int matchMakingMemoryGameBoost = 60;
        public int ticket = 100;
    }
}
