/*
 * Maps games and their boost types to the priorities held in the application's gameTypePriorities
 * object, and turns a priority into a multiplier. Each call reads the priorities afresh from
 * ApplicationHandler, so it reflects whatever that object holds at the time. Anything not listed
 * gets priority C, whose multiplier is 1.0.
 */
using Assets.AppEntities;
using Assets.MeldeBex.Application;
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.item.boost;
using System;

namespace Assets.MeldeBex.Services
{
    class PriorityService
    {
        private static readonly Logger logger = new Logger(typeof(PriorityService));

        /// <summary>
        /// Enum values without a case fall to priority C.
        /// </summary>
        public static GameTypePriority GetPriority(GameType gameType)
        {
            var gameTypePriorities = ApplicationHandler.GetJalvariaApplication().gameTypePriorities;
            switch (gameType)
            {
                case GameType.BlockGame:
                    return gameTypePriorities.blockGamePriority;
                case GameType.FindDifferencesGame:
                    return gameTypePriorities.findDifferenceGamePriority;
                case GameType.MatchMakingMemoryGame:
                    return gameTypePriorities.matchMakingMemoryGamePriority;
                case GameType.OneHandedBanditGame:
                    return gameTypePriorities.oneHandedBanditGamePriority;
                case GameType.RubberGame:
                    return gameTypePriorities.rubberGamePriority;
                case GameType.SlingShotGame:
                    return gameTypePriorities.slingShotGameTypePriority;
                case GameType.SwapGame:
                    return gameTypePriorities.swapGamePriority;
                default:
                    return GameTypePriority.C;
            }
        }

        /// <summary>
        /// Compares with Type.Equals, so only the exact boost class matches; a subclass of
        /// SwapGameBoost, for example, falls through to C. A null argument throws
        /// NullReferenceException at the first check.
        /// </summary>
        public static GameTypePriority GetPriority(Type boost)
        {
            var gameTypePriorities = ApplicationHandler.GetJalvariaApplication().gameTypePriorities;
            if (boost.Equals(typeof(SwapGameBoost)))
            {
                return gameTypePriorities.swapGamePriority;
            }
            if (boost.Equals(typeof(FindDifferencesGameBoost)))
            {
                return gameTypePriorities.findDifferenceGamePriority;
            }
            if (boost.Equals(typeof(BlockGameBoost)))
            {
                return gameTypePriorities.blockGamePriority;
            }
            if (boost.Equals(typeof(OneHandedBanditGameBoost)))
            {
                return gameTypePriorities.oneHandedBanditGamePriority;
            }
            if (boost.Equals(typeof(SlingShotGameBoost)))
            {
                return gameTypePriorities.slingShotGameTypePriority;
            }
            if (boost.Equals(typeof(RubberGameBoost)))
            {
                return gameTypePriorities.rubberGamePriority;
            }
            if (boost.Equals(typeof(MatchMakingMemoryGameBoost)))
            {
                return gameTypePriorities.matchMakingMemoryGamePriority;
            }
            return GameTypePriority.C;
        }

        /// <summary>
        /// A higher priority gives a lower multiplier. A gives 0.8, so a value of 50 scaled by it
        /// becomes 40. B gives 0.9, and C or any other value gives 1.0, which leaves it unchanged.
        /// </summary>
        public static float GetPriceMultiplierBasedOnPriority(GameTypePriority gameTypePriority)
        {
            switch (gameTypePriority)
            {
                case GameTypePriority.A:
                    return 0.8f;
                case GameTypePriority.B:
                    return 0.9f;
                case GameTypePriority.C:
                    return 1.0f;
                default:
                    return 1.0f;
            }
        }

        /// <summary>
        /// Reverse lookup that checks the games in a fixed order (block, find-differences, memory,
        /// bandit, rubber, sling shot, swap) and returns the boost type of the first one holding
        /// the given priority. If block and swap are both A, asking for A returns BlockGameBoost.
        /// Null comes back when no game has that priority.
        /// </summary>
        public static Type GetGameTypeBoostWithPriority(GameTypePriority gameTypePriority)
        {
            var jalvariaApplication = ApplicationHandler.GetJalvariaApplication();
            GameTypePriorities gameTypePriorities = jalvariaApplication.gameTypePriorities;

            if (gameTypePriorities.blockGamePriority == gameTypePriority)
            {
                return typeof (BlockGameBoost);
            }
            if (gameTypePriorities.findDifferenceGamePriority == gameTypePriority)
            {
                return typeof (FindDifferencesGameBoost);
            }
            if (gameTypePriorities.matchMakingMemoryGamePriority == gameTypePriority)
            {
                return typeof (MatchMakingMemoryGameBoost);
            }
            if (gameTypePriorities.oneHandedBanditGamePriority == gameTypePriority)
            {
                return typeof (OneHandedBanditGameBoost);
            }
            if (gameTypePriorities.rubberGamePriority == gameTypePriority)
            {
                return typeof (RubberGameBoost);
            }
            if (gameTypePriorities.slingShotGameTypePriority == gameTypePriority)
            {
                return typeof (SlingShotGameBoost);
            }
            if (gameTypePriorities.swapGamePriority == gameTypePriority)
            {
                return typeof (SwapGameBoost);
            }
            return null;

        }
    }
}
