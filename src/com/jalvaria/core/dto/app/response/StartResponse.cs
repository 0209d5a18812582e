/*
 * Bundles the full state a client loads when a session opens, from the session and player through
 * their inventory, quests and prizes to tweakables. GameServer answers start, device registration,
 * login, registration and logout with it, so each of those calls hands the client a complete
 * snapshot instead of a partial update.
 */
using System.Collections.Generic;
using com.jalvaria.core.dto.app;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.principal.player;
using com.jalvaria.core.entities.quest;
using com.jalvaria.core.entities.tweak;

namespace com.jalvaria.core.dto.app.response
{
    public class StartResponse : AbstractAppResponseObject
    {
        public AppSession appSession { get; set; }
        public Player player { get; set; }
        public PlayerProfile profile { get; set; }
        public PlayerTutorial playerTutorial { get; set; }
        public AppSettings settings { get; set; }
        public List<Item> items { get; set; }
        public List<Item> rewards { get; set; }
        public List<Quest> quests { get; set; }
        public PrizeResponse prizeResponse { get; set; }
        public List<WonPrize> wonPrizes { get; set; }
        public int ticketsInLottery { get; set; }
        public List<Tweakable> tweakables { get; set; }
    }
}
