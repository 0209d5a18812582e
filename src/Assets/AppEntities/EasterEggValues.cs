/*
 * Default easter egg cooldown and loot quality, starting at 1440 and C.
 */
using com.jalvaria.core.entities.item.loot;

namespace Assets.AppEntities
{
    public class EasterEggValues
    {
        public int cooldown = 1440;
        public LootType quality = LootType.C;
    }
}
