/*
 * Pairs an item with an integer threshold in two public fields.
 */
using com.jalvaria.core.entities.item;

namespace Assets.AppEntities
{
    public class DebriefItem
    {
        public Item item;
        public int threshold;
    }
}
