/*
 * Manages the player's boosts, which are per-game power-ups plus diamonds kept in typed lists on
 * the shared application object from ApplicationHandler. It maps each game type to its boost class
 * and back, and gives each boost a localized name, a sprite and a price. ActivateBoost moves the
 * first owned boost of a type into activeBoosts and gives it the configured duration. It then
 * saves a BoostActivateAction, refreshes every swiping scene's boost display and saves the
 * application. SpendBoost later lowers remainingGames on the matching active boost, and
 * AddSpendBoostToList builds the spent-boost actions that game evaluation sends along.
 */
using System;
using System.Collections.Generic;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.item.boost;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.item;
using UnityEngine;
using Boost = com.jalvaria.core.entities.item.boost.Boost;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Task;

namespace Assets.MeldeBex.Services
{

    class BoostService
    {
        private static readonly Logger logger = new Logger(typeof(BoostService));

        /// <summary>
        /// Finds the ScrollingManager by its tag and asks every swiping scene manager to redraw its
        /// boosts. If no object with that tag exists in the current scene, nothing happens. A null
        /// manager dictionary means the scenes are not set up yet, so the loop is skipped rather
        /// than run too early.
        /// </summary>
        internal static void UpdateBoosts()
        {
            GameObject scrollingManagerGameObject = GameObject.FindWithTag("ScrollingManager");
            if (scrollingManagerGameObject != null)
            {
                ScrollingManager scrollingManager = scrollingManagerGameObject.GetComponent<ScrollingManager>();
                if (scrollingManager.swipingSceneManagers != null) //checks if the managers were already initialized
                    foreach (KeyValuePair<SwipingScenes, SwipingSceneManager> sceneManagerPair in scrollingManager.swipingSceneManagers)
                    {
                        sceneManagerPair.Value.UpdateBoosts();
                    }
            }
        }

        /// <summary>
        /// Each of the seven game types has its own boost class. Any other value returns null,
        /// which GetBoostPrice(GameType) turns into int.MaxValue, so such a boost can't be
        /// afforded.
        /// </summary>
        public static Type GetBoostType(GameType gameType)
        {
            switch (gameType)
            {
                case GameType.BlockGame:
                    return typeof(BlockGameBoost);
                case GameType.FindDifferencesGame:
                    return typeof(FindDifferencesGameBoost);
                case GameType.MatchMakingMemoryGame:
                    return typeof(MatchMakingMemoryGameBoost);
                case GameType.OneHandedBanditGame:
                    return typeof(OneHandedBanditGameBoost);
                case GameType.RubberGame:
                    return typeof(RubberGameBoost);
                case GameType.SlingShotGame:
                    return typeof(SlingShotGameBoost);
                case GameType.SwapGame:
                    return typeof(SwapGameBoost);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the localized display name for a boost class by looking up a fixed text id.
        /// Diamond has a name here even though it has no game type. For an unmatched type it logs
        /// and returns the error text itself, so that text can appear in the UI.
        /// </summary>
        internal static string GetGameNameOfBoost(Type boostType)
        {
            if (boostType.Equals(typeof(SwapGameBoost)))
                return TextUtils.LoadStringFromId("ShadySwap");

            if (boostType.Equals(typeof(RubberGameBoost)))
                return TextUtils.LoadStringFromId("SteamyGlass");

            if (boostType.Equals(typeof(SlingShotGameBoost)))
                return TextUtils.LoadStringFromId("TrickyToss");

            if (boostType.Equals(typeof(OneHandedBanditGameBoost)))
                return TextUtils.LoadStringFromId("LoopySpin");

            if (boostType.Equals(typeof(MatchMakingMemoryGameBoost)))
                return TextUtils.LoadStringFromId("SmokyMind");

            if (boostType.Equals(typeof(FindDifferencesGameBoost)))
                return TextUtils.LoadStringFromId("HiddenFault");

            if (boostType.Equals(typeof(BlockGameBoost)))
                return TextUtils.LoadStringFromId("FrozenTrail");

            if (boostType.Equals(typeof(Diamond)))
                return TextUtils.LoadStringFromId("Diamond");

            Debug.Log("ERROR: Boost type not implemented");
            return "ERROR: Boost type not implemented";
        }

        /// <summary>
        /// Reverses GetBoostType for the seven game boosts. Any other type, Diamond included, logs
        /// an error and falls back to BlockGame, so callers can't tell an unknown type from a real
        /// BlockGame boost by the result alone.
        /// </summary>
        public static GameType GetGameType(Type boostType)
        {
            if (boostType.Equals(typeof(SwapGameBoost)))
                return GameType.SwapGame;

            if (boostType.Equals(typeof(RubberGameBoost)))
                return GameType.RubberGame;

            if (boostType.Equals(typeof(SlingShotGameBoost)))
                return GameType.SlingShotGame;

            if (boostType.Equals(typeof(OneHandedBanditGameBoost)))
                return GameType.OneHandedBanditGame;

            if (boostType.Equals(typeof(MatchMakingMemoryGameBoost)))
                return GameType.MatchMakingMemoryGame;

            if (boostType.Equals(typeof(FindDifferencesGameBoost)))
                return GameType.FindDifferencesGame;

            if (boostType.Equals(typeof(BlockGameBoost)))
                return GameType.BlockGame;


            Debug.Log("ERROR: Boost type not implemented");
            return GameType.BlockGame;
        }

        /// <summary>
        /// Builds a spent-boost record linked to the boost by auid and to the game result by id,
        /// and appends it to the list passed in. The list is changed in place, and the same
        /// instance is returned for chaining. EvaluateGame later overwrites each record's timestamp
        /// with that of the evaluation action.
        /// </summary>
        public static List<BoostSpentAction> AddSpendBoostToList(Boost boost, List<BoostSpentAction> spendBoosts,
            String gameResultId)
        {
            var spendBoost = new BoostSpentAction();
            spendBoost.boostAuid = boost.auid;
            spendBoost.gameResultId = gameResultId;
            ActionService.FillCommonFieldsInAction(spendBoost);
            spendBoosts.Add(spendBoost);

            return spendBoosts;
        }

        /// <summary>
        /// Returns the application's own list directly, so any change a caller makes to it changes
        /// the live state that IsBoostActive and SpendBoost read.
        /// </summary>
        public static List<Boost> GetActiveBoosts()
        {
            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();

            return application.activeBoosts;
        }

        public static void ActivateBoost(GameType gameType)
        {
            ActivateBoost(GetBoostType(gameType));
        }

        /// <summary>
        /// Precondition: for the seven game boost types, the matching inventory list must hold at
        /// least one entry, because element 0 is taken and removed without a count check;
        /// DoesPlayerOwnBoost is that check. Only the diamond list is tested for null and empty
        /// here.
        /// </summary>
        public static void ActivateBoost(Type boostType)
        {
            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();
            logger.Debug("application.activeBoosts.Count before: " + application.activeBoosts.Count);

            Boost activeBoost = null;

            if (boostType.Equals(typeof(SwapGameBoost)))
            {
                activeBoost = application.swapGameBoosts[0];
                application.swapGameBoosts.RemoveAt(0);
            }
            else if (boostType.Equals(typeof(FindDifferencesGameBoost)))
            {
                activeBoost = application.findDifferencesGameBoosts[0];
                application.findDifferencesGameBoosts.RemoveAt(0);
            }
            else if (boostType.Equals(typeof(BlockGameBoost)))
            {
                activeBoost = application.blockGameBoosts[0];
                application.blockGameBoosts.RemoveAt(0);
            }
            else if (boostType.Equals(typeof(OneHandedBanditGameBoost)))
            {
                activeBoost = application.oneHandedBanditGameBoosts[0];
                application.oneHandedBanditGameBoosts.RemoveAt(0);
            }
            else if (boostType.Equals(typeof(SlingShotGameBoost)))
            {
                activeBoost = application.slingShotGameBoosts[0];
                application.slingShotGameBoosts.RemoveAt(0);
            }
            else if (boostType.Equals(typeof(RubberGameBoost)))
            {
                activeBoost = application.rubberGameBoosts[0];
                application.rubberGameBoosts.RemoveAt(0);
            }
            else if (boostType.Equals(typeof(MatchMakingMemoryGameBoost)))
            {
                activeBoost = application.matchMakingMemoryGameBoosts[0];
                application.matchMakingMemoryGameBoosts.RemoveAt(0);
            }
            else if (boostType.Equals(typeof(Diamond)))
            {
                if (application.diamonds != null && application.diamonds.Count > 0)
                {
                    activeBoost = application.diamonds[0];
                    application.diamonds.RemoveAt(0);
                }
            }

            // If nothing was taken, the method returns with no state change, no action and no
            // save. That happens when the diamond list was empty or the type matched no branch.
            if (activeBoost != null)
            {
                logger.Debug("boost type: " + activeBoost.ToString());
                // Resets both counters to the configured duration. For example, with boostDuration
                // 3, remainingGames starts at 3 and each SpendBoost call lowers it by one.
                activeBoost = SetInitialGameAmounts(activeBoost);

                application.activeBoosts.Add(activeBoost);

                // The persisted action carries the same duration that was just written onto the
                // boost, so the saved record matches the local state.
                BoostActivateAction action = new BoostActivateAction();
                action.boostAuid = activeBoost.auid;
                action.gameAmount = application.boostValues.boostDuration;
                ActionService.FillCommonFieldsInAction(action);
                PersistencyService.SaveAbstractAppActionToHardDisk(action);

                // The UI is refreshed before the save so the scenes show the new active boost at
                // once. The application is saved last so the move from the inventory list into
                // activeBoosts is persisted together.
                BoostService.UpdateBoosts();
                ApplicationHandler.SaveJalvariaApplicationToHardDisk();
                logger.Debug("application.activeBoosts.Count after: " + application.activeBoosts.Count);
            }
        }

        /// <summary>
        /// Changes the given boost in place and returns the same instance, so the caller's
        /// reference and the returned one are the same object.
        /// </summary>
        internal static Boost SetInitialGameAmounts(Boost boost)
        {
            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();

            boost.gameAmount = application.boostValues.boostDuration;
            boost.remainingGames = application.boostValues.boostDuration;

            return boost;
        }

        /// <summary>
        /// refreshes the boosts of the user with the data sent from the server
        /// </summary>
        public static void RefreshBoosts()
        {
            // The task result replaces the local items through ApplicationHandler.UpdateItems. No
            // error callback is passed (null), so a failed refresh leaves the current boosts as
            // they are.
            ItemRefreshTask getItemTask = new ItemRefreshTask();
            getItemTask.ExecuteTask(delegate(ItemsResponse itemsResponse)
            {
                ApplicationHandler.UpdateItems(itemsResponse.items);
            }, null);
        }

        /// <summary>
        /// loads the sprite of a boost from resources
        /// </summary>
        /// <param name="isActive">indicates whether the sprite is the active or the inactive version of this boost</param>
        public static Sprite GetBoostSprite(System.Type boost, bool isActive)
        {
            // The resource name is the class's simple name plus a suffix; for example,
            // SwapGameBoost gives "SwapGameBoost_active". Resources.Load returns null when no
            // sprite with that name exists in a Resources folder.
            string spriteName;
            if (isActive)
            {
                spriteName = boost.Name + "_active";
            }
            else
            {
                spriteName = boost.Name + "_inactive";
            }
            Sprite boostSprite = UnityEngine.Resources.Load<Sprite>(spriteName);
            return boostSprite;
        }

        /// <summary>
        /// Only the first active boost whose runtime type equals the given type exactly has its
        /// remainingGames lowered by one. The boost stays in activeBoosts even when the counter
        /// reaches zero, and nothing is saved here. Returns null when no boost of that type is
        /// active, so callers can tell whether a boost applied.
        /// </summary>
        public static Boost SpendBoost(Type boost)
        {
            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();

            foreach (Boost activeBoost in application.activeBoosts)
            {
                if (activeBoost.GetType().Equals(boost))
                {
                    activeBoost.remainingGames--;
                    logger.Debug("activeBoost.remainingGames: " + activeBoost.remainingGames);
                    return activeBoost;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same exact runtime-type match as SpendBoost, so a subclass instance does not
        /// count as the given type.
        /// </summary>
        public static bool IsBoostActive(Type boost)
        {
            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();

            foreach (Boost activeBoost in application.activeBoosts)
            {
                if (activeBoost.GetType().Equals(boost))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Having exactly the price counts as enough. A null type prices at int.MaxValue, which
        /// makes the check fail for any smaller coin balance.
        /// </summary>
        public static bool HasPlayerEnoughMoneyToBuyBoost(Type boost)
        {
            return ApplicationHandler.GetJalvariaApplication().player.coins >= GetBoostPrice(boost);
        }

        public static int GetBoostPrice(GameType gameType)
        {
            return GetBoostPrice(GetBoostType(gameType));
        }

        /// <summary>
        /// The base price comes from the configured basePrizes for the type. It is multiplied by
        /// the multiplier for the type's priority, and the cast truncates toward zero. For example,
        /// a base of 100 with a multiplier of 1.25 gives 125, and with 0.333 it gives 33. A
        /// non-null type matching no branch keeps a base of 0 and so prices at 0.
        /// </summary>
        public static int GetBoostPrice(Type boost)
        {
            int basePrice = 0;

            if (boost == null)
                return int.MaxValue;

            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();
            if (boost.Equals(typeof(SwapGameBoost)))
            {
                basePrice = application.basePrizes.swapGameBoost;

            }
            else if (boost.Equals(typeof(FindDifferencesGameBoost)))
            {
                basePrice = application.basePrizes.findDifferencesGameBoost;
            }
            else if (boost.Equals(typeof(BlockGameBoost)))
            {
                basePrice = application.basePrizes.blockGameBoost;
            }
            else if (boost.Equals(typeof(OneHandedBanditGameBoost)))
            {
                basePrice = application.basePrizes.oneHandedBanditGameBoost;
            }
            else if (boost.Equals(typeof(SlingShotGameBoost)))
            {
                basePrice = application.basePrizes.slingShotGameBoost;
            }
            else if (boost.Equals(typeof(RubberGameBoost)))
            {
                basePrice = application.basePrizes.rubberGameBoost;
            }
            else if (boost.Equals(typeof(MatchMakingMemoryGameBoost)))
            {
                basePrice = application.basePrizes.matchMakingMemoryGameBoost;
            }
            else if (boost.Equals(typeof(Diamond)))
            {
                basePrice = int.MaxValue;
            }

            return (int)(basePrice * PriorityService.GetPriceMultiplierBasedOnPriority(PriorityService.GetPriority(boost)));
        }

        /// <summary>
        /// Returns true when the inventory list for the given type is non-empty, which is the
        /// condition ActivateBoost needs before it takes element 0. Types that match no branch give
        /// false.
        /// </summary>
        public static bool DoesPlayerOwnBoost(Type boost)
        {
            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();
            if (boost.Equals(typeof(SwapGameBoost)) && application.swapGameBoosts.Count != 0)
            {
                return true;
            }
            if (boost.Equals(typeof(FindDifferencesGameBoost)) && application.findDifferencesGameBoosts.Count != 0)
            {
                return true;
            }
            if (boost.Equals(typeof(BlockGameBoost)) && application.blockGameBoosts.Count != 0)
            {
                return true;
            }
            if (boost.Equals(typeof(OneHandedBanditGameBoost)) && application.oneHandedBanditGameBoosts.Count != 0)
            {
                return true;
            }
            if (boost.Equals(typeof(SlingShotGameBoost)) && application.slingShotGameBoosts.Count != 0)
            {
                return true;
            }
            if (boost.Equals(typeof(RubberGameBoost)) && application.rubberGameBoosts.Count != 0)
            {
                return true;
            }
            if (boost.Equals(typeof(MatchMakingMemoryGameBoost)) && application.matchMakingMemoryGameBoosts.Count != 0)
            {
                return true;
            }
            if (boost.Equals(typeof(Diamond)) && application.diamonds.Count != 0)
            {
                return true;
            }
            return false;
        }
    }
}
