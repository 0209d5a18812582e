using com.jalvaria.core.dto.app;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.item.boost;
using com.jalvaria.core.entities.principal.player;
using com.jalvaria.core.entities.quest;
using System.Collections.Generic;
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.item.loot;
using Assets.AppEntities;
using Assets.MeldeBex.GUI.Quest;

namespace Assets.MeldeBex.Application
{

    /**
     * JalvariaApplication class represents the global state of the application. it encapsulates 
     * player object, items, quests and settings.
     */
    class JalvariaApplication
    {
        public Player player;

        public List<SwapGameBoost> swapGameBoosts;

        public List<FindDifferencesGameBoost> findDifferencesGameBoosts;

        public List<BlockGameBoost> blockGameBoosts;

        public List<OneHandedBanditGameBoost> oneHandedBanditGameBoosts;

        public List<SlingShotGameBoost> slingShotGameBoosts;

        public List<RubberGameBoost> rubberGameBoosts;

        public List<MatchMakingMemoryGameBoost> matchMakingMemoryGameBoosts;

        public List<Diamond> diamonds;

        public List<Boost> activeBoosts;

        public List<Ticket> boughtTickets;

        public List<Ticket> lootedTickets;

        public PrizeResponse prizeResponse;

        public PlayerProfile playerProfile;

        public List<Quest> quests;

        public List<WonPrize> wonPrizes;

        /// <summary>
        /// Initialised inline, unlike the other collections, so it is never null on a freshly
        /// created instance.
        /// </summary>
        public Dictionary<QuestType, QuestActor> subGamesInQuests = new Dictionary<QuestType, QuestActor>();

        public AppSettings appSettings;

        public int ticketsInLottery;

        public BasePrices basePrizes;

        public GameTypePriorities gameTypePriorities;

        public BoostValues boostValues;

        public LootValues lootValues;

        public QuestValues questValues;

        public GameValues gameValues;

        public TextValues textValues;

        public EasterEggValues easterEggValues;

        // session id can be used at the next power up of application so we don't need to start a new session at power up.
        public string sessionId;

        // used for synchronization of local and server data.
        public long syncTimeStamp;

        // keeps track of the player and its tutorial data. can be used to restore the game to the last tutorial that player has started.
        public PlayerTutorial playerTutorial;

        public string pushNotificationRegistrationId;

        public string pushNotificationRegistrationVersionCode;

        /// <summary>
        /// Internal rather than public, unlike the other fields. Whether it survives the save to
        /// the device depends on the persistence service.
        /// </summary>
        internal List<Item> rewards;
        
        /// <summary>
        /// Nullable, so a null value can stand for no tutorial having been played yet.
        /// </summary>
        public int? lastPlayedTutorial;

        public bool hideTutorial;

        public EasterEgg currentEasteregg;
    }
}
