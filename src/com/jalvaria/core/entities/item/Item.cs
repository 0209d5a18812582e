/*
 * Abstract base of every inventory item. The time and enum fields are nullable, so each can be
 * left unset, while price is a plain int that defaults to 0.
 */
using System;
using com.jalvaria.core.entities.item.find;
using com.jalvaria.core.entities.item.loot;

namespace com.jalvaria.core.entities.item
{
    public abstract class Item : AbstractEntity
    {
        public string auid { get; set; }
        public DateTime? createdOn { get; set; }
        public ItemReason? reason { get; set; }
        public int price { get; set; }
        public FindReason? findReason { get; set; }
        public LootType? lootType { get; set; }
    }
}
