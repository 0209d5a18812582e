/*
 * Response body listing a player's items; GameServer answers player/items with it.
 */
using System.Collections.Generic;
using com.jalvaria.core.entities.item;

namespace com.jalvaria.core.dto.app.response
{
    public class ItemsResponse : AbstractAppResponseObject
    {
        public List<Item> items { get; set; }
    }
}
