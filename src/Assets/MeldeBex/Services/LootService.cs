/*
 * Decides what a player loots after a game and builds each looted item. CalculateLootDebrief reads
 * score thresholds from the game values for the game's type and asks CalculateCategoryLoot for one
 * item per tier reached. CalculateCategoryLoot rolls a random position and splits the range from 0
 * to 1 into a boost band, a ticket band for the higher tiers, and a coin band. Boost odds come
 * from GetItemProbabilities, which rebuilds the static itemProbabilities from how many of each
 * boost the player already holds, so it must run before GetItem reads them. lootValues and
 * itemProbabilities are static and shared by all calls; the coin and ticket helpers fill
 * lootValues themselves when they find it null.
 */
using System;
using System.Collections.Generic;
using Assets.AppEntities;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.item.boost;
using com.jalvaria.core.entities.item.loot;
using Utils;

namespace Assets.MeldeBex.Services
{
    class LootService
    {
        /// <summary>
        /// Copied from the application at the start of each CalculateLootDebrief, or on first use
        /// by the coin and ticket helpers when still null.
        /// </summary>
        private static LootValues lootValues;
        /// <summary>
        /// Holds whatever the last GetItemProbabilities call computed, for the category it was
        /// given; CalculateCategoryLoot and GetItem read it right after that call.
        /// </summary>
        private static ItemProbabilities itemProbabilities;

        public LootService() { }

        private static Logger logger = new Logger(typeof(LootService));
        
        /// <summary>
        /// Tiers are cumulative: the list gains tier 1 at thresholdA, tier 2 only if thresholdB is
        /// also met, and tier 3 only if thresholdC is also met. For thresholds 100, 200 and 300, a
        /// score of 250 yields two items, tier 1 then tier 2, each tagged with the threshold it
        /// passed. A game type matched by no branch keeps all three thresholds at 0, so any score
        /// of 0 or more reaches every tier.
        /// </summary>
        public static List<DebriefItem> CalculateLootDebrief(Game game, int pointsAchieved)
        {
            StopWatchClock.Start();

            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();

            GameValues gameValues = application.gameValues;
            lootValues = application.lootValues;

            // Until the post-game-2 tutorial is finished, and unless Config hides tutorials, the
            // score is ignored and the fixed tutorial loot is returned.
            if (!application.playerTutorial.afterGame2Tutorial.finishedOn.HasValue && !Config.HideTutorial())
            {
                return CreateTutorialLoot();
            }

            int thresholdA = 0;
            int thresholdB = 0;
            int thresholdC = 0;

            // Read once before any roll and passed to every tier. Nothing rolled here is added to
            // the player, so every tier in one debrief uses the same ticket odds.
            int amountOfTicketsLooted = application.lootedTickets.Count;

            List<DebriefItem> lootList = new List<DebriefItem>();

            if (game.GetType().Equals(typeof(FindDifferencesGame)))
            {
                thresholdA = gameValues.findDifferencesLevel1Category1;
                thresholdB = gameValues.findDifferencesLevel1Category2;
                thresholdC = gameValues.findDifferencesLevel1Category3;
            }
            else if (game.GetType().Equals(typeof(SpotGame)))
            {
                // Spot games ignore the score and give exactly one item, whose tier comes from
                // configured game values (A tier 3, C tier 1, as the loot is marked); an unmatched
                // loot type gives an empty list.
                switch (gameValues.spotLootType)
                {
                    case LootType.A:
                        DebriefItem lootItem = new DebriefItem();
                        lootItem.item = CalculateCategoryLoot(application, 3, amountOfTicketsLooted);
                        // Spot loot records a threshold of 1 whatever the score.
                        lootItem.threshold = 1;
                        lootList.Add(lootItem);
                        break;
                    case LootType.B:
                        DebriefItem lootItemB = new DebriefItem();
                        lootItemB.item = CalculateCategoryLoot(application, 2, amountOfTicketsLooted);
                        lootItemB.threshold = 1;
                        lootList.Add(lootItemB);
                        break;
                    case LootType.C:
                        DebriefItem lootItemC = new DebriefItem();
                        lootItemC.item = CalculateCategoryLoot(application, 1, amountOfTicketsLooted);
                        lootItemC.threshold = 1;
                        lootList.Add(lootItemC);
                        break;
                    default :
                        break;

                }
                // Returning here skips the shared threshold logic below.
                return lootList;

            }
            else if (game.GetType().Equals(typeof(SwapGame)))
            {
                thresholdA = gameValues.swapLevel1Category1;
                thresholdB = gameValues.swapLevel1Category2;
                thresholdC = gameValues.swapLevel1Category3;
            }
            else if (game.GetType().Equals(typeof(OneHandedBanditGame)))
            {
                thresholdA = gameValues.oneHandedLevel1Category1;
                thresholdB = gameValues.oneHandedLevel1Category2;
                thresholdC = gameValues.oneHandedLevel1Category3;
            }
            else if (game.GetType().Equals(typeof(RubberGame)))
            {
                thresholdA = gameValues.rubberLevel1Category1;
                thresholdB = gameValues.rubberLevel1Category2;
                thresholdC = gameValues.rubberLevel1Category3;
            }
            else if (game.GetType().Equals(typeof(BlockGame)))
            {
                thresholdA = gameValues.blockGameLevel1Category1;
                thresholdB = gameValues.blockGameLevel1Category2;
                thresholdC = gameValues.blockGameLevel1Category3;
            }
            else if (game.GetType().Equals(typeof(MatchMakingMemoryGame)))
            {
                thresholdA = gameValues.matchMakingLevel1Category1;
                thresholdB = gameValues.matchMakingLevel1Category2;
                thresholdC = gameValues.matchMakingLevel1Category3;
            }
            else if (game.GetType().Equals(typeof(SlingShotGame)))
            {
                thresholdA = gameValues.slingShotLevel1Category1;
                thresholdB = gameValues.slingShotLevel1Category2;
                thresholdC = gameValues.slingShotLevel1Category3;
            }




            if (pointsAchieved >= thresholdA)
            {
                DebriefItem tier1Loot = new DebriefItem();
                tier1Loot.item = CalculateCategoryLoot(application, 1, amountOfTicketsLooted);
                tier1Loot.threshold = thresholdA;
                
                lootList.Add(tier1Loot);
                if (pointsAchieved >= thresholdB)
                {
                    DebriefItem tier2Loot = new DebriefItem();
                    tier2Loot.item = CalculateCategoryLoot(application, 2, amountOfTicketsLooted);
                    tier2Loot.threshold = thresholdB;
                    lootList.Add(tier2Loot);

                    if (pointsAchieved >= thresholdC)
                    {
                        DebriefItem tier3Loot = new DebriefItem();

                        tier3Loot.item = CalculateCategoryLoot(application, 3, amountOfTicketsLooted);
                        tier3Loot.threshold = thresholdC;
                        lootList.Add(tier3Loot);
                    }
                }
            }
            StopWatchClock.Stop("calculating loot took");
            return lootList;

        }

        /// <summary>
        /// One random position between 0 and 1 is compared with stacked bands. First comes the
        /// boost band up to totalProbability. For categories 2 and 3 a ticket band of the size from
        /// GetTicketProbabilityForCategory follows, and the rest gives coins; category 1 has no
        /// ticket band. Example for category 3 with totalProbability 0.05 and ticket probability
        /// 0.25: a position of 0.03 gives a boost, 0.2 a ticket (0.2 is not above 0.30), and 0.4
        /// coins.
        /// </summary>
        public static Item CalculateCategoryLoot(JalvariaApplication application, int category, int amountOfTicketsLooted)
        {
            double position = MathUtils.RandomDouble(0d, 1d);
            logger.Debug("position " + position) ;
            logger.Debug("category " + category);
            // Refreshes the shared itemProbabilities for this category before they are read below.
            GetItemProbabilities(application, category);
            Item item = null;



            // category must be 1, 2 or 3; any other value leaves item null when it is stamped
            // after the switch.
            switch (category)
            {
                case 1:
                    if (position <= itemProbabilities.totalProbability)
                    {
                        item = GetItem(position);
                    }
                    else
                    {
                        item = GetCoinsForCategory(1);
                    }
                    // The loot type runs opposite to the category number: category 1 is C, 2 is B
                    // and 3 is A.
                    item.lootType = LootType.C;
                    break;

                case 2:
                    if (position <= itemProbabilities.totalProbability)
                    {
                        item = GetItem(position);
                    }
                    else if (position <= (itemProbabilities.totalProbability + GetTicketProbabilityForCategory(2, amountOfTicketsLooted)))
                    {
                        item = new Ticket();
                    }
                    else
                    {
                        item = GetCoinsForCategory(2);
                    }
                    item.lootType = LootType.B;

                    break;

                case 3:
                    if (position <= itemProbabilities.totalProbability)
                    {
                        item = GetItem(position);
                    }
                    else if (position <= (itemProbabilities.totalProbability + GetTicketProbabilityForCategory(3, amountOfTicketsLooted)))
                    {
                        item = new Ticket();
                    }
                    else
                    {
                        item = GetCoinsForCategory(3);
                    }

                    item.lootType = LootType.A;
                    break;
            }

            // Every rolled item gets a creation time, a new id and the LOOTED reason here;
            // CreateTutorialLoot stamps its items the same way by hand.
            item.createdOn = ActionUtils.GetCurrentDate();
            item.auid = ActionUtils.GetUUID();
            item.reason = ItemReason.LOOTED;

            return item;




        }


        /// <summary>
        /// The coin amount is the sum of two random ints. The first lies between the categoryNc
        /// value as min and the categoryNd value as max. The second lies between min and max minus
        /// the categoryNe value. With 100, 200 and 50, the draws fall in 100 to 200 and 100 to 150,
        /// so the bag holds about 200 to 350 coins; the exact ends depend on MathUtils.RandomInt.
        /// Values are cut to int, and a category outside 1 to 3 leaves all three at 0.
        /// </summary>
        private static CoinBag GetCoinsForCategory(int category)
        {
            if (lootValues == null)
            {
                lootValues = Application.ApplicationHandler.GetJalvariaApplication().lootValues;
            }
            double min = 0;
            double max = 0;
            double bufferForRandom = 0;
            switch (category)
            {
                case 1:
                    min = lootValues.category1c;
                    max = lootValues.category1d;
                    bufferForRandom = lootValues.category1e;
                    break;
                case 2:
                    min = lootValues.category2c;
                    max = lootValues.category2d;
                    bufferForRandom = lootValues.category2e;
                    break;
                case 3:
                    min = lootValues.category3c;
                    max = lootValues.category3d;
                    bufferForRandom = lootValues.category3e;
                    break;

            }

            int coins = MathUtils.RandomInt((int)min , (int)max) + MathUtils.RandomInt((int)min ,(int)(max - bufferForRandom));
            logger.Debug("amountOfCoins " + coins);
            return new CoinBag() { coins = coins};
        }

        /// <summary>
        /// Walks running sums of seven boost probabilities in a fixed order: block, diamond, find
        /// differences, match making, one-handed bandit, rubber, sling shot. It returns the first
        /// boost whose running total reaches position. Anything past the seventh total becomes a
        /// SwapGameBoost, so swapGameBoostProbability is not read here. Example: block 0.01 and
        /// diamond 0.02 give totals of 0.01 then 0.03, so position 0.025 yields a Diamond.
        /// </summary>
        private static Item GetItem(double position)
        {
            double currentPosition = 0d;

            currentPosition += itemProbabilities.blockGameBoostProbability;

            if (position <= currentPosition)
            {
                return new BlockGameBoost();
            }
            currentPosition += itemProbabilities.diamondProbability;

            if (position <= currentPosition)
            {
                return new Diamond();
            }
            currentPosition += itemProbabilities.findDifferencesGameBoostProbability;

            if (position <= currentPosition)
            {
                return new FindDifferencesGameBoost();
            }
            currentPosition += itemProbabilities.matchMakingMemoryGameBoostProbability;

            if (position <= currentPosition)
            {
                return new MatchMakingMemoryGameBoost();
            }
            currentPosition += itemProbabilities.oneHandedBaditGameBoostProbability;

            if (position <= currentPosition)
            {
                return new OneHandedBanditGameBoost();
            }
            currentPosition += itemProbabilities.rubberGameBoostProbability;

            if (position <= currentPosition)
            {
                return new RubberGameBoost();
            }
            currentPosition += itemProbabilities.slingShotGameBoostProbability;

            if (position <= currentPosition)
            {
                return new SlingShotGameBoost();
            }


            return new SwapGameBoost();
        }

        /// <summary>
        /// The base chance, 0.15 for category 2 and 0.25 for category 3, is divided by that
        /// category's lootValues factor raised to the number of tickets already looted. With no
        /// looted tickets the power is 1 and the base is returned. With a factor of 2 and three
        /// looted tickets, category 2 gives 0.15 / 8 = 0.01875. Category 1 and any other value give
        /// 0.
        /// </summary>
        private static double GetTicketProbabilityForCategory(int category, int amountOfTicketsLooted)
        {
            if (lootValues == null)
            {
                lootValues = Application.ApplicationHandler.GetJalvariaApplication().lootValues;
            }
            double ticketProbabilityForCategory = 0;
            switch (category)
            {
                case 2:
                    ticketProbabilityForCategory = 0.15 / (Math.Pow(lootValues.category2a, amountOfTicketsLooted));
                    break;
                case 3:
                    ticketProbabilityForCategory = 0.25 / (Math.Pow(lootValues.category3a, amountOfTicketsLooted));
                    break;
            }

            return ticketProbabilityForCategory;
        }

        /// <summary>
        /// Builds fixed loot instead of rolling. It makes a coin bag forced to 850 coins and tagged
        /// C, a BlockGameBoost tagged B, and, once the post-game-1 tutorial is finished, a ticket
        /// tagged A; every item has threshold 0. The coin bag comes from GetCoinsForCategory, and
        /// its random amount is then overwritten.
        /// </summary>
        private static List<DebriefItem> CreateTutorialLoot()
        {
            
            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();

            List<DebriefItem> lootList = new List<DebriefItem>();
            logger.Debug("Creating predefined loot");

            CoinBag coinbag = GetCoinsForCategory(1);
            coinbag.createdOn = ActionUtils.GetCurrentDate();
            coinbag.coins =850;
            coinbag.auid = ActionUtils.GetUUID();
            coinbag.reason = ItemReason.LOOTED;
            coinbag.lootType = LootType.C;
            DebriefItem coinBagLoot = new DebriefItem();
            coinBagLoot.item = coinbag;
            coinBagLoot.threshold = 0;

            lootList.Add(coinBagLoot);
            GetItemProbabilities(application, 2);
            Item boost = new BlockGameBoost();
            boost.createdOn = ActionUtils.GetCurrentDate();
            boost.auid = ActionUtils.GetUUID();
            boost.reason = ItemReason.LOOTED;
            boost.lootType = LootType.B;
            DebriefItem boostLoot = new DebriefItem();
            boostLoot.item = boost;
            boostLoot.threshold = 0;

            lootList.Add(boostLoot);


           // The tutorial debrief therefore holds two items before the game-1 tutorial is finished
           // and three after.
           if (application.playerTutorial.afterGame1Tutorial.finishedOn.HasValue)
            {
              

                Ticket ticket = new Ticket();
                ticket.createdOn = ActionUtils.GetCurrentDate();
                ticket.auid = ActionUtils.GetUUID();
                ticket.reason = ItemReason.LOOTED;
                ticket.lootType = LootType.A;
                DebriefItem ticketLoot = new DebriefItem();
                ticketLoot.item = ticket;
                ticketLoot.threshold = 0;

                lootList.Add(ticketLoot);
                return lootList;
            }
           



            return lootList;
        }

        /// <summary>
        /// Replaces the shared itemProbabilities with a new object on each call. It sets the chance
        /// for each of the eight boost types from how many of that boost the player holds, then
        /// lets the object compute its total.
        /// </summary>
        private static void GetItemProbabilities(JalvariaApplication application, int category)
        {
           itemProbabilities = new Assets.AppEntities.ItemProbabilities();

            // Counts only the diamonds list; a diamond held in activeBoosts does not add to this
            // figure.
            int diamondAmount = application.diamonds.Count;
            itemProbabilities.diamondProbability = GetItemProbability(diamondAmount, category);

            int swapGameBoostAmount = application.swapGameBoosts.Count;
            itemProbabilities.swapGameBoostProbability = GetItemProbability(swapGameBoostAmount, category);


            int rubberGameBoostAmount = application.rubberGameBoosts.Count;
            itemProbabilities.rubberGameBoostProbability = GetItemProbability(rubberGameBoostAmount, category);


            int slingShotGameBoostAmount = application.slingShotGameBoosts.Count;
            itemProbabilities.slingShotGameBoostProbability = GetItemProbability(slingShotGameBoostAmount, category);


            int oneHandedBanditGameBoostAmount = application.oneHandedBanditGameBoosts.Count;
            itemProbabilities.oneHandedBaditGameBoostProbability = GetItemProbability(oneHandedBanditGameBoostAmount, category);


            int matchMakingMemoryGameBoostAmount = application.matchMakingMemoryGameBoosts.Count;
            itemProbabilities.matchMakingMemoryGameBoostProbability = GetItemProbability(matchMakingMemoryGameBoostAmount, category);
   
            int findDifferencesGameBoostAmount = application.findDifferencesGameBoosts.Count;
            itemProbabilities.findDifferencesGameBoostProbability = GetItemProbability(findDifferencesGameBoostAmount, category);

            int blockGameBoostAmount = application.blockGameBoosts.Count;
            itemProbabilities.blockGameBoostProbability = GetItemProbability(blockGameBoostAmount, category);
            
            itemProbabilities.CalculateTotalProbability();
        }
      

        /// <summary>
        /// A tenth-degree polynomial in count is used only for counts up to 10; above 10 the chance
        /// stays 0. The result is then scaled by 0.3 for category 1 and 0.7 for category 2, and
        /// left whole for category 3 or any other value. Example: count 0 leaves only the constant
        /// 0.0125, so category 1 gets 0.00375, category 2 gets 0.00875 and category 3 gets 0.0125.
        /// </summary>
        private static double GetItemProbability(int count, int category)
        {
            double probability = 0;

            if (count <= 10)
            {  
                probability = ( 1.2703899999999999e-8*Math.Pow(count,10) - 6.01438e-7*Math.Pow(count,9) + 0.0000122156*Math.Pow(count,8) -0.000139268*Math.Pow(count,7) + 0.000978086*Math.Pow(count,6) - 0.00436391*Math.Pow(count,5) + 0.0122811*Math.Pow(count,4) - 0.0208297*Math.Pow(count,3) + 0.0190286*Math.Pow(count,2) - 0.00696655*count + 0.0125);
            }

            switch (category)
            {
                case 1:
                    probability *= 0.3;
                    break;

                case 2:
                    probability *= 0.7;
                    break;

                default :
                    break; 

            }
            
            return probability;
        }

    }


}
