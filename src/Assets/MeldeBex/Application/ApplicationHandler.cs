/*
 * Keeps one shared client state object, fills it from the server's start response, and moves it to
 * and from a named device save slot. HandleStartResponse copies each non-null section of the
 * response into the state and rebuilds the boost, diamond and ticket lists through UpdateItems. It
 * then parses the string tweakables into typed settings groups and saves the result as its last
 * step. Every read and write reaches the state through GetJalvariaApplication, which creates an
 * empty object whenever none exists. Because of that, a reset followed by any call starts from
 * fresh state, while a load replaces the object outright.
 */
using com.jalvaria.core.dto.app;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.item.boost;
using com.jalvaria.core.entities.item.loot;
using com.jalvaria.core.entities.principal.player;
using com.jalvaria.core.entities.quest;
using com.jalvaria.core.entities.tweak;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Assets.AppEntities;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.TutorialManager;
using Assets.MeldeBex.Utils;

namespace Assets.MeldeBex.Application
{
    /// <summary>
    /// Holds the single in-memory JalvariaApplication and moves it between the server's start data,
    /// the device save slot and the rest of the client. Every member is static, so all callers
    /// share one state object.
    /// </summary>
    class ApplicationHandler
    {
        /// <summary>
        /// Null when the class starts and again after ResetJalvariaApplication, so code in this
        /// class reads it through GetJalvariaApplication rather than directly.
        /// </summary>
        private static JalvariaApplication jalvariaApplication;

        private static Logger logger = new Logger( typeof( ApplicationHandler ) );

        /// <summary>
        /// Save and load both pass this key, so the two stay in step; if the string changes, a load
        /// looks under a different name than any earlier save used.
        /// </summary>
        public static readonly string JALVARIA_APPLICATION_SAVELOCATION = "JALVARIA_APPLICATION";

        /// <summary>
        /// The saver, the start-response handler and the tweakable parser all reach the state
        /// through here, so none of them needs its own null check.
        /// </summary>
        public static JalvariaApplication GetJalvariaApplication()
        {
            // The state is created lazily, so a reset or a failed load never leaves callers with
            // null. The first call after either one starts from an empty JalvariaApplication. The
            // check is not locked, so it assumes calls come from one thread.
            if ( jalvariaApplication == null )
                jalvariaApplication = new JalvariaApplication();

            return jalvariaApplication;
        }

        /**
         * this method loads the game state from serialized file.
         */
        public static void LoadJalvariaApplicationFromHardDisk()
        {
            try
            {
                // This replaces the whole state object. Anything a caller fetched earlier through
                // GetJalvariaApplication keeps pointing at the old instance and will not see the
                // loaded data.
                jalvariaApplication = PersistencyService.LoadObjectFromHardDisk<JalvariaApplication>( JALVARIA_APPLICATION_SAVELOCATION );
                // Reached only when the load returned without throwing, so this line marks a
                // successful read of the whole state object.
                logger.Debug( "session id loaded" );
            }
            catch ( FileNotFoundException fe )
            {
                // Only a missing save file is caught; any other exception from loading reaches the
                // caller. After a missing file the current state is left untouched, so a later
                // GetJalvariaApplication still returns an object.
                logger.Debug( fe.ToString() );
            }
        }

        /**
         * this method resets game state. this should be normally triggered by the logout.
         */
        public static void ResetJalvariaApplication()
        {
            // Only the reference is dropped; the device save slot is not touched, so a
            // LoadJalvariaApplicationFromHardDisk after a reset brings the earlier saved state
            // back.
            jalvariaApplication = null;
        }

        /**
         * this method saves game state to the serialized file. 
         */
        public static void SaveJalvariaApplicationToHardDisk()
        {
            // Logged before the write, so the line appears even when the save itself throws.
            logger.Debug( "saving session id" );
            // This goes through GetJalvariaApplication, so saving straight after a reset writes a
            // fresh, empty state into the save slot.
            PersistencyService.SaveObjectToHardDisk( GetJalvariaApplication(), JALVARIA_APPLICATION_SAVELOCATION );
        }

        /**
           * this method extracts information from a start response. startResponse
           * object contains the server authorative information of the player and
           * this data becomes crucial at the start of the game. Application should
           * listen to the start response as it is not desireable to play without a 
           * successful start comoonent.
           */
        public static void HandleStartResponse( StartResponse startResponse )
        {
            // Check for null fields in startResponse. Those fields should not be set.
            if ( startResponse.settings != null )
            {
                // A null section is skipped, so whatever the state already held for it, for
                // example from a loaded save, stays in place. A null startResponse throws right
                // here, before anything is written.
                GetJalvariaApplication().appSettings = startResponse.settings;
            }

            if ( startResponse.prizeResponse != null )
            {
                // The response object is stored by reference, so it is shared with the response
                // rather than copied.
                GetJalvariaApplication().prizeResponse = startResponse.prizeResponse;
            }

            if ( startResponse.player != null )
            {
                // The server's player replaces the local one whole; no fields of the old player
                // are merged in.
                GetJalvariaApplication().player = startResponse.player;
            }

            if ( startResponse.items != null )
            {
                // When items is null, UpdateItems is not called, so the boost, diamond and ticket
                // lists keep their old contents instead of being emptied.
                UpdateItems( startResponse.items );
            }

            // Unlike the sections around it, rewards are passed on with no null check, so a
            // response with no rewards sets the stored rewards to null.
            UpdateRewards( startResponse.rewards );

            if ( startResponse.profile != null )
            {
                // The profile, like the player, replaces the stored one whole.
                GetJalvariaApplication().playerProfile = startResponse.profile;
            }

            if ( startResponse.playerTutorial != null )
            {
                // The tutorial is merged rather than replaced: the local copy, which is null on a
                // fresh state, and the server copy both go to TutorialMaster, and its result
                // becomes the stored tutorial.
                GetJalvariaApplication().playerTutorial = TutorialMaster.CombinePlayerTutorialLocalAndServer( GetJalvariaApplication().playerTutorial, startResponse.playerTutorial );
            }

            if ( startResponse.quests != null )
            {
                // The quest list is replaced whole, so a local list is dropped as soon as the
                // server sends one.
                GetJalvariaApplication().quests = startResponse.quests;
            }

            if ( startResponse.wonPrizes != null )
            {
                GetJalvariaApplication().wonPrizes = startResponse.wonPrizes;
            }

            // Copied with no check, so every start response overwrites the stored lottery count.
            GetJalvariaApplication().ticketsInLottery = startResponse.ticketsInLottery;
            // appSession is dereferenced without a check, so a response without it throws here. By
            // then the earlier sections are already in the state, but the save below never runs.
            GetJalvariaApplication().sessionId = startResponse.appSession.sessionId;

            // Tweakables aka Game settings
            UpdateTweakables( startResponse.tweakables );

            // Saving last means the stored copy holds the items, merged tutorial and parsed
            // tweakables. If any earlier step throws, the save slot keeps its previous contents.
            SaveJalvariaApplicationToHardDisk();
        }

        /// <summary>
        /// The list reference is stored as given, null included. No copy is made, so later changes
        /// to the caller's list show up in the state.
        /// </summary>
        private static void UpdateRewards( List<Item> rewards )
        {
            GetJalvariaApplication().rewards = rewards;
        }

        /**
         * this method updates the items of player. items are very crucial part of our
         * game and maintaining the inveontory is done using this method.
         */
        public static void UpdateItems( List<Item> items )
        {
            // All eleven lists are replaced with new empty ones before any item is added. Items
            // from an earlier start response or a loaded save therefore do not linger, making this
            // a full rebuild rather than a merge.
            GetJalvariaApplication().activeBoosts = new List<Boost>();
            GetJalvariaApplication().swapGameBoosts = new List<SwapGameBoost>();
            GetJalvariaApplication().findDifferencesGameBoosts = new List<FindDifferencesGameBoost>();
            GetJalvariaApplication().blockGameBoosts = new List<BlockGameBoost>();
            GetJalvariaApplication().oneHandedBanditGameBoosts = new List<OneHandedBanditGameBoost>();
            GetJalvariaApplication().slingShotGameBoosts = new List<SlingShotGameBoost>();
            GetJalvariaApplication().rubberGameBoosts = new List<RubberGameBoost>();
            GetJalvariaApplication().matchMakingMemoryGameBoosts = new List<MatchMakingMemoryGameBoost>();
            GetJalvariaApplication().diamonds = new List<Diamond>();
            GetJalvariaApplication().lootedTickets = new List<Ticket>();
            GetJalvariaApplication().boughtTickets = new List<Ticket>();

            // A null items list throws here, after the lists above have already been emptied.
            // HandleStartResponse guards against that, but a direct caller of this public method
            // does not.
            foreach ( Item item in items )
            {
                // Items are handed over one call each, in list order, all with the flag set to
                // true.
                ItemService.AddItemToPlayer( item, true );
            }
        }

        /**
        * this method updates the game settings related to player handling.
        */
        private static void UpdateTweakables( List<Tweakable> tweakables )
        {
            // Each settings group is fetched, and created empty if missing, before the loop
            // starts. Every case below can then write straight into a non-null object. A tweakable
            // absent from the list leaves its field at its earlier or default value.
            BasePrices tempBasePrizes = GetJalvariaApplication().basePrizes;

            if ( tempBasePrizes == null )
            {
                // The new object is created on the state and then read back, so the local alias
                // and the state field point at the same object, and writes through the alias land
                // in the state.
                GetJalvariaApplication().basePrizes = new BasePrices();
                tempBasePrizes = GetJalvariaApplication().basePrizes;
            }

            // The priorities group follows the same fetch-or-create step, and its fields are
            // filled only by the priority cases in the switch.
            GameTypePriorities tempGameTypePriorities = GetJalvariaApplication().gameTypePriorities;

            if ( tempGameTypePriorities == null )
            {
                GetJalvariaApplication().gameTypePriorities = new GameTypePriorities();
                tempGameTypePriorities = GetJalvariaApplication().gameTypePriorities;
            }

            // The boost group receives both an integer duration and a fractional multiplier, so it
            // is parsed in two different ways below.
            BoostValues tempBoostValues = GetJalvariaApplication().boostValues;

            if ( tempBoostValues == null )
            {
                GetJalvariaApplication().boostValues = new BoostValues();
                tempBoostValues = GetJalvariaApplication().boostValues;
            }

            // The loot group receives only fractions, each read in the invariant culture.
            LootValues tempLootValues = GetJalvariaApplication().lootValues;

            if ( tempLootValues == null )
            {
                GetJalvariaApplication().lootValues = new LootValues();
                tempLootValues = GetJalvariaApplication().lootValues;
            }

            // The quest group mixes integer, float and JSON-list fields, so one quest area uses
            // three different parsers.
            QuestValues tempQuestValues = GetJalvariaApplication().questValues;

            if ( tempQuestValues == null )
            {
                GetJalvariaApplication().questValues = new QuestValues();
                tempQuestValues = GetJalvariaApplication().questValues;
            }

            // The game group is the largest target of the switch; every game_variables key writes
            // into it.
            GameValues tempGameValues = GetJalvariaApplication().gameValues;

            if ( tempGameValues == null )
            {
                GetJalvariaApplication().gameValues = new GameValues();
                tempGameValues = GetJalvariaApplication().gameValues;
            }

            // The easter egg group gets one integer and one enum value.
            EasterEggValues tempEasterEggValues = GetJalvariaApplication().easterEggValues;

            if ( tempEasterEggValues == null )
            {
                GetJalvariaApplication().easterEggValues = new EasterEggValues();
                tempEasterEggValues = GetJalvariaApplication().easterEggValues;
            }

            // The text group receives raw strings; its case does no parsing, so it cannot fail on
            // format.
            TextValues tempTextValues = GetJalvariaApplication().textValues;

            if ( tempTextValues == null )
            {
                GetJalvariaApplication().textValues = new TextValues();
                tempTextValues = GetJalvariaApplication().textValues;
            }


            // A null list skips parsing, but the groups above have still been created, so readers
            // can use them without null checks even after a response with no tweakables.
            if ( tweakables != null )
            {
                foreach ( Tweakable tweakable in tweakables )
                {
                    // Each name and value is logged before parsing, so a failing entry can be
                    // matched with the error that the catch below logs.
                    logger.Verbose( "tweakable name: " + tweakable.name + " tweakable value: " + tweakable.value );

                    // The try sits inside the loop, so a bad value skips only that one entry, and
                    // parsing goes on with the next. For example, a value of "abc" for
                    // base_price.ticket throws FormatException, the ticket price stays unchanged,
                    // and the following tweakable is still read.
                    try
                    {

                        // The C# string switch matches names exactly and with case, so a name with
                        // other casing or stray whitespace falls to default. A name sent twice is
                        // applied twice, and the later value wins because each case just assigns.
                        switch ( tweakable.name )
                        {
                            // Base prices
                            case "base_price.block_game_boost":
                                // Int32.Parse without a culture uses the device's current culture
                                // and accepts only whole numbers. "5" works, but "5.0" throws and
                                // is caught below, leaving the price unchanged. A value beyond int
                                // range throws OverflowException the same way.
                                tempBasePrizes.blockGameBoost = Int32.Parse( tweakable.value );
                                break;
                            case "base_price.find_differences_game_boost":
                                tempBasePrizes.findDifferencesGameBoost = Int32.Parse( tweakable.value );
                                break;
                            case "base_price.one_handed_bandit_game_boost":
                                tempBasePrizes.oneHandedBanditGameBoost = Int32.Parse( tweakable.value );
                                break;
                            case "base_price.rubber_game_boost":
                                tempBasePrizes.rubberGameBoost = Int32.Parse( tweakable.value );
                                break;
                            case "base_price.sling_shot_game_boost":
                                tempBasePrizes.slingShotGameBoost = Int32.Parse( tweakable.value );
                                break;
                            case "base_price.swap_game_boost":
                                tempBasePrizes.swapGameBoost = Int32.Parse( tweakable.value );
                                break;
                            case "base_price.match_making_memory_game_boost":
                                tempBasePrizes.matchMakingMemoryGameBoost = Int32.Parse( tweakable.value );
                                break;
                            case "base_price.ticket":
                                // Prices are plain ints with no range check, so a value such as
                                // "-10" parses and is stored as a negative price.
                                tempBasePrizes.ticket = Int32.Parse( tweakable.value );
                                break;
                            case "priority.block_game":
                                // Enum.Parse with this overload matches member names with case. It
                                // also accepts a numeric string, and that includes a number no
                                // member is declared for: "7" yields the value 7 even if no
                                // priority has that value.
                                tempGameTypePriorities.blockGamePriority = (GameTypePriority)Enum.Parse( typeof( GameTypePriority ), tweakable.value );
                                break;
                            case "priority.find_differences_game":
                                tempGameTypePriorities.findDifferenceGamePriority = (GameTypePriority)Enum.Parse( typeof( GameTypePriority ), tweakable.value );
                                break;
                            case "priority.one_handed_bandit_game":
                                tempGameTypePriorities.oneHandedBanditGamePriority = (GameTypePriority)Enum.Parse( typeof( GameTypePriority ), tweakable.value );
                                break;
                            case "priority.rubber_game":
                                tempGameTypePriorities.rubberGamePriority = (GameTypePriority)Enum.Parse( typeof( GameTypePriority ), tweakable.value );
                                break;
                            case "priority.sling_shot_game":
                                tempGameTypePriorities.slingShotGameTypePriority = (GameTypePriority)Enum.Parse( typeof( GameTypePriority ), tweakable.value );
                                break;
                            case "priority.swap_game":
                                tempGameTypePriorities.swapGamePriority = (GameTypePriority)Enum.Parse( typeof( GameTypePriority ), tweakable.value );
                                break;
                            case "priority.spot_game":
                                // The spot game has a priority but no base price case, so its
                                // boost price is never set from here.
                                tempGameTypePriorities.spotGamePriority = (GameTypePriority)Enum.Parse( typeof( GameTypePriority ), tweakable.value );
                                break;
                            case "priority.match_making_memory_game":
                                tempGameTypePriorities.matchMakingMemoryGamePriority = (GameTypePriority)Enum.Parse( typeof( GameTypePriority ), tweakable.value );
                                break;

                            // Loot system
                            case "loot_system.category1.c":
                                // Fractions are read in the invariant culture, so the server's
                                // "0.5" reads as 0.5 whatever the device's decimal mark.
                                tempLootValues.category1c = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "loot_system.category1.d":
                                // Every loot fraction follows the pattern of the case above, so
                                // each one reads the same way on every device.
                                tempLootValues.category1d = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "loot_system.category1.e":
                                tempLootValues.category1e = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "loot_system.category2.a":
                                tempLootValues.category2a = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "loot_system.category2.c":
                                tempLootValues.category2c = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "loot_system.category2.d":
                                tempLootValues.category2d = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "loot_system.category2.e":
                                tempLootValues.category2e = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "loot_system.category3.a":
                                tempLootValues.category3a = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "loot_system.category3.c":
                                tempLootValues.category3c = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "loot_system.category3.d":
                                tempLootValues.category3d = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "loot_system.category3.e":
                                tempLootValues.category3e = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "boost_duration":
                                // The boost duration is an integer, so unlike the multiplier below
                                // it rejects a value such as "30.5".
                                tempBoostValues.boostDuration = Int32.Parse( tweakable.value );
                                break;
                            case "boost.diamond.red.multiplier":
                                // The invariant culture treats a comma as a group separator, not a
                                // decimal mark, so "1,5" parses as 15 rather than failing; only
                                // "1.5" gives one and a half.
                                tempBoostValues.diamondRedMultiplier = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;

                            // Quest
                            case "quest.lake.max_points":
                                // Max points are whole numbers, while the treasure thresholds
                                // below are floats, so "250" is fine here but "250.5" throws and
                                // leaves the old value.
                                tempQuestValues.lakeMaxPoints = Int32.Parse( tweakable.value );
                                break;
                            case "quest.lake.first_treasure_points":
                                // float.Parse in the invariant culture reads "0.5" as one half on
                                // any device, matching the double fields above.
                                tempQuestValues.lakeFirstTreasurePoints = float.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "quest.lake.second_treasure_points":
                                tempQuestValues.lakeSecondTreasurePoints = float.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "quest.lake.first_treasure":
                                // The value is itself a serialized list of items, read into a new
                                // list that replaces any earlier one. If the call throws, the
                                // catch keeps the previous list.
                                tempQuestValues.lakeFirstTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.lake.second_treasure":
                                tempQuestValues.lakeSecondTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.lake.final_treasure":
                                tempQuestValues.lakeFinalTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.street.max_points":
                                // The street, funpark, forest and mountain cases repeat the lake
                                // pattern: integer max points, float thresholds, and JSON item
                                // lists for the three treasures.
                                tempQuestValues.streetMaxPoints = Int32.Parse( tweakable.value );
                                break;
                            case "quest.street.first_treasure_points":
                                tempQuestValues.streetFirstTreasurePoints = float.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "quest.street.second_treasure_points":
                                tempQuestValues.streetSecondTreasurePoints = float.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "quest.street.first_treasure":
                                tempQuestValues.streetFirstTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.street.second_treasure":
                                tempQuestValues.streetSecondTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.street.final_treasure":
                                tempQuestValues.streetFinalTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.funpark.max_points":
                                tempQuestValues.funparkMaxPoints = Int32.Parse( tweakable.value );
                                break;
                            case "quest.funpark.first_treasure_points":
                                tempQuestValues.funparkFirstTreasurePoints = float.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "quest.funpark.second_treasure_points":
                                tempQuestValues.funparkSecondTreasurePoints = float.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "quest.funpark.first_treasure":
                                tempQuestValues.funparkFirstTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.funpark.second_treasure":
                                tempQuestValues.funparkSecondTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.funpark.final_treasure":
                                tempQuestValues.funparkFinalTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.forest.max_points":
                                tempQuestValues.forestMaxPoints = Int32.Parse( tweakable.value );
                                break;
                            case "quest.forest.first_treasure_points":
                                tempQuestValues.forestFirstTreasurePoints = float.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "quest.forest.second_treasure_points":
                                tempQuestValues.forestSecondTreasurePoints = float.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "quest.forest.first_treasure":
                                tempQuestValues.forestFirstTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.forest.second_treasure":
                                tempQuestValues.forestSecondTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.forest.final_treasure":
                                tempQuestValues.forestFinalTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.mountain.max_points":
                                tempQuestValues.mountainMaxPoints = Int32.Parse( tweakable.value );
                                break;
                            case "quest.mountain.first_treasure_points":
                                tempQuestValues.mountainFirstTreasurePoints = float.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "quest.mountain.second_treasure_points":
                                tempQuestValues.mountainSecondTreasurePoints = float.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "quest.mountain.first_treasure":
                                tempQuestValues.mountainFirstTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.mountain.second_treasure":
                                tempQuestValues.mountainSecondTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            case "quest.mountain.final_treasure":
                                tempQuestValues.mountainFinalTreasure = JsonUtils.DeserializeString<List<Item>>( tweakable.value );
                                break;
                            // BLOCK
                            case "game_variables.block_game.general.total_points":
                                // The block game cases each write one whole number into the game
                                // group; every key here starts with the same
                                // game_variables.block_game prefix.
                                tempGameValues.blockGameTotalPoints = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.block_game.general.correct_answer_bonus":
                                tempGameValues.blockGameCorrectAnswerBonus = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.block_game.level1.duration":
                                tempGameValues.blockGameLevel1Duration = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.block_game.level1.wrong_block_penalty":
                                tempGameValues.blockGameLevel1WrongBlockPenalty = Int32.Parse( tweakable.value );
                                break;
                            // FIRST STAR
                            case "game_variables.block_game.level1.first_star":
                                // The star thresholds land in fields named Category1 to Category3:
                                // first star goes to Category1, second to Category2 and third to
                                // Category3. The same mapping repeats for every game below.
                                tempGameValues.blockGameLevel1Category1 = Int32.Parse( tweakable.value );
                                break;
                            // SECOND STAR
                            case "game_variables.block_game.level1.second_star":
                                tempGameValues.blockGameLevel1Category2 = Int32.Parse( tweakable.value );
                                break;
                            // THIRD STAR
                            case "game_variables.block_game.level1.third_star":
                                tempGameValues.blockGameLevel1Category3 = Int32.Parse( tweakable.value );
                                break;
                            // FIND DIFFERENCES
                            case "game_variables.find_differences_game.general.correct_difference":
                                // The general keys hold values shared across levels, and the
                                // level1 keys hold values for the first level only; both go into
                                // the same flat group.
                                tempGameValues.findDifferencesCorrectDifference = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.find_differences_game.level1.duration":
                                tempGameValues.findDifferencesLevel1Duration = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.find_differences_game.level1.necessary_differences":
                                tempGameValues.findDifferencesLevel1NeccessaryDifferences = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.find_differences_game.general.zoom_in_time":
                                // The zoom-in time is stored as a whole number with no unit
                                // conversion.
                                tempGameValues.findDifferencesZoomInTime = Int32.Parse( tweakable.value );
                                break;
                            // FIRST STAR
                            case "game_variables.find_differences_game.level1.first_star":
                                tempGameValues.findDifferencesLevel1Category1 = Int32.Parse( tweakable.value );
                                break;
                            // SECOND STAR
                            case "game_variables.find_differences_game.level1.second_star":
                                tempGameValues.findDifferencesLevel1Category2 = Int32.Parse( tweakable.value );
                                break;
                            // THIRD STAR
                            case "game_variables.find_differences_game.level1.third_star":
                                tempGameValues.findDifferencesLevel1Category3 = Int32.Parse( tweakable.value );
                                break;
                            // MATCH MAKING
                            case "game_variables.match_making_memory_game.level1.card_amount":
                                // The card amount is stored as sent; nothing here checks that it
                                // is even or positive.
                                tempGameValues.matchMakingLevel1CardAmount = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.match_making_memory_game.level1.extra_trial_penalty":
                                tempGameValues.matchMakingLevel1ExtraTrialPenalty = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.match_making_memory_game.level1.free_trials":
                                tempGameValues.matchMakingLevel1FreeTrials = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.match_making_memory_game.level1.max_points":
                                tempGameValues.matchMakingLevel1MaxPoints = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.match_making_memory_game.level1.uncovered_fail_millis":
                                // Keys ending in _millis are stored as the parsed number
                                // unchanged, so these fields hold milliseconds even though their
                                // names drop the unit.
                                tempGameValues.matchMakingLevel1UncoveredFail = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.match_making_memory_game.level1.uncovered_start_millis":
                                tempGameValues.matchMakingLevel1UncoveredStart = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.match_making_memory_game.general.millis_to_after_game_screen":
                                // Stored as sent, like the other millis values.
                                tempGameValues.matchMakingMillisToAfterGame = Int32.Parse( tweakable.value );
                                break;
                            // FIRST STAR
                            case "game_variables.match_making_memory_game.level1.first_star":
                                tempGameValues.matchMakingLevel1Category1 = Int32.Parse( tweakable.value );
                                break;
                            // SECOND STAR
                            case "game_variables.match_making_memory_game.level1.second_star":
                                tempGameValues.matchMakingLevel1Category2 = Int32.Parse( tweakable.value );
                                break;
                            // THIRD STAR
                            case "game_variables.match_making_memory_game.level1.third_star":
                                tempGameValues.matchMakingLevel1Category3 = Int32.Parse( tweakable.value );
                                break;
                            // ONE HANDED
                            case "game_variables.one_handed_bandit_game.general.base_points":
                                // The bandit game mixes integer points and times with one
                                // fractional width below.
                                tempGameValues.oneHandedBasePoints = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.one_handed_bandit_game.general.glow_up_time":
                                tempGameValues.oneHandedGlowUpTime = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.one_handed_bandit_game.level1.duration":
                                tempGameValues.oneHandedLevel1Duration = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.one_handed_bandit_game.level1.roll_amount":
                                // The roll amount is stored as a whole number with no range check.
                                tempGameValues.oneHandedLevel1RollAmount = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.one_handed_bandit_game.level1.roller_speed":
                                tempGameValues.oneHandedLevel1RollerSpeed = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.one_handed_bandit_game.general.margin_parts_width_fraction":
                                // The width fraction is the only fractional bandit value, so it is
                                // read in the invariant culture while its neighbours use
                                // Int32.Parse.
                                tempGameValues.oneHandedMarginPartsWidth = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "game_variables.one_handed_bandit_game.general.per_roll_bonus":
                                tempGameValues.oneHandedPerRollBonus = Int32.Parse( tweakable.value );
                                break;
                            // FIRST STAR
                            case "game_variables.one_handed_bandit_game.level1.first_star":
                                tempGameValues.oneHandedLevel1Category1 = Int32.Parse( tweakable.value );
                                break;
                            // SECOND STAR
                            case "game_variables.one_handed_bandit_game.level1.second_star":
                                tempGameValues.oneHandedLevel1Category2 = Int32.Parse( tweakable.value );
                                break;
                            // THIRD STAR
                            case "game_variables.one_handed_bandit_game.level1.third_star":
                                tempGameValues.oneHandedLevel1Category3 = Int32.Parse( tweakable.value );
                                break;
                            // RUBBER
                            case "game_variables.rubber_game.general.base_points":
                                tempGameValues.rubberBasePoints = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.rubber_game.general.boost_area_mod":
                                // The rubber game has three fractional values, all read in the
                                // invariant culture, next to integer points and duration.
                                tempGameValues.rubberBoostAreaModificator = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "game_variables.rubber_game.general.correct_answer_multiplier":
                                tempGameValues.rubberCorrectAnswerMultiplier = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "game_variables.rubber_game.level1.area":
                                tempGameValues.rubberLevel1Area = Double.Parse( tweakable.value, CultureInfo.InvariantCulture );
                                break;
                            case "game_variables.rubber_game.level1.duration":
                                tempGameValues.rubberLevel1Duration = Int32.Parse( tweakable.value );
                                break;
                            // FIRST STAR
                            case "game_variables.rubber_game.level1.first_star":
                                tempGameValues.rubberLevel1Category1 = Int32.Parse( tweakable.value );
                                break;
                            // SECOND STAR
                            case "game_variables.rubber_game.level1.second_star":
                                tempGameValues.rubberLevel1Category2 = Int32.Parse( tweakable.value );
                                break;
                            // THIRD STAR
                            case "game_variables.rubber_game.level1.third_star":
                                tempGameValues.rubberLevel1Category3 = Int32.Parse( tweakable.value );
                                break;

                            // SLINGSHOT
                            case "game_variables.sling_shot.general.correct_strip":
                                // The sling shot values are all whole numbers.
                                tempGameValues.slingShotCorrectStrip = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.sling_shot.level1.duration":
                                tempGameValues.slingShotLevel1Duration = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.sling_shot.level1.mistrail_penalty":
                                // Like the other level1 values, this penalty is parsed as an
                                // integer; a fractional value throws and is caught.
                                tempGameValues.slingShotMistrailPenalty = Int32.Parse( tweakable.value );
                                break;
                            // FIRST STAR
                            case "game_variables.sling_shot.level1.first_star":
                                tempGameValues.slingShotLevel1Category1 = Int32.Parse( tweakable.value );
                                break;
                            // SECOND STAR
                            case "game_variables.sling_shot.level1.second_star":
                                tempGameValues.slingShotLevel1Category2 = Int32.Parse( tweakable.value );
                                break;
                            // THIRD STAR
                            case "game_variables.sling_shot.level1.third_star":
                                tempGameValues.slingShotLevel1Category3 = Int32.Parse( tweakable.value );
                                break;
                            // SPOT
                            case "game_variables.spot_game.general.duration":
                                // The spot game has only general keys, with no level1 or star
                                // values.
                                tempGameValues.spotDuration = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.spot_game.general.loot_type":
                                // The spot game's loot type uses the same LootType enum parse as
                                // the easter egg quality below, with the same name-or-number
                                // behaviour.
                                tempGameValues.spotLootType = (LootType)Enum.Parse( typeof( LootType ), tweakable.value );
                                break;
                            case "game_variables.spot_game.general.points":
                                tempGameValues.spotPoints = Int32.Parse( tweakable.value );
                                break;
                            // SWAP
                            case "game_variables.swap_game.general.bound_tiles":
                                // The swap game's tile counts are stored as whole numbers; nothing
                                // here checks that the bound tiles fit within the total.
                                tempGameValues.swapBoundTiles = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.swap_game.level1.duration":
                                tempGameValues.swapLevel1Duration = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.swap_game.general.total_tiles":
                                tempGameValues.swapTotalTiles = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.swap_game.general.points_per_tile":
                                tempGameValues.swapPointsPerTile = Int32.Parse( tweakable.value );
                                break;
                            case "game_variables.swap_game.general.startpoints":
                                // The start points are stored as sent; a negative value is
                                // accepted.
                                tempGameValues.swapStartPoints = Int32.Parse( tweakable.value );
                                break;
                            // FIRST STAR
                            case "game_variables.swap_game.level1.first_star":
                                tempGameValues.swapLevel1Category1 = Int32.Parse( tweakable.value );
                                break;
                            // SECOND STAR
                            case "game_variables.swap_game.level1.second_star":
                                tempGameValues.swapLevel1Category2 = Int32.Parse( tweakable.value );
                                break;
                            // THIRD STAR
                            case "game_variables.swap_game.level1.third_star":
                                tempGameValues.swapLevel1Category3 = Int32.Parse( tweakable.value );
                                break;

                            // TEXTS
                            case "texts.faqs":
                                // The text is stored as sent with no parsing, so a null value
                                // replaces any earlier text with null.
                                tempTextValues.faqs = tweakable.value;
                                break;

                            // Easter egg
                            case "easteregg_variables.cooldown":
                                // The cooldown is a whole number read in the current culture.
                                tempEasterEggValues.cooldown = Int32.Parse( tweakable.value );
                                break;
                            case "easteregg_variables.quality":
                                // The quality is parsed into the same LootType enum as the spot
                                // game's loot type, accepting a member name or a number.
                                tempEasterEggValues.quality = (LootType)Enum.Parse( typeof( LootType ), tweakable.value );
                                break;

                            default:
                                // An unknown name is logged and skipped, so one unrecognised entry
                                // does not stop the rest of the list from being read.
                                logger.Error( "RECIEVED TWEAKABLE THAT WAS NOT MATCHING ANY STRING: " + tweakable.name );
                                // Each character of the name is logged on its own line, which
                                // shows hidden characters such as trailing spaces that would make
                                // a known name miss its case. A null name throws here and is
                                // caught below.
                                char[] tempchars = tweakable.name.ToCharArray();
                                foreach ( char temp in tempchars )
                                    logger.Verbose( "char: " + temp );
                                break;
                        }
                    }
                    catch ( Exception e )
                    {
                        // Only the exception message is logged, not the tweakable name; the
                        // Verbose line written before the try shows which entry failed.
                        logger.Error( "An error occured while trying to recieve the tweakables. " + e.Message );
                    }
                }
            }
        }
    }
}
