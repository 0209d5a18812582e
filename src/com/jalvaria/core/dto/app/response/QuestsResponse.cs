/*
 * Response body listing a player's quests; GameServer answers player/quests with it.
 */
using System.Collections.Generic;
using com.jalvaria.core.entities.quest;

namespace com.jalvaria.core.dto.app.response
{
    public class QuestsResponse : AbstractAppResponseObject
    {
        public List<Quest> quests { get; set; }
    }
}
