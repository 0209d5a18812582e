/*
 * Holds default tuning values for eight games as public mutable fields, grouped in the same game
 * order as the keys in GameValueStrings. Each game has general scoring values plus level1
 * settings, and most end with three rising star thresholds. A new instance starts from these
 * numbers, and overwriting a field changes only that instance.
 */
using com.jalvaria.core.entities.item.loot;

namespace Assets.AppEntities
{
    class GameValues
    {
        public int blockGameTotalPoints = 90;
        public int blockGameCorrectAnswerBonus = 20;
        public int blockGameLevel1WrongBlockPenalty = 10;
        public int blockGameLevel1Duration = 15000;
        /// <summary>
        /// The three category fields rise from 50 to 70 to 90, mirroring the first, second and
        /// third star keys; the one-handed and swap groups use 95 as their top value.
        /// </summary>
        public int blockGameLevel1Category1 = 50;
        public int blockGameLevel1Category2 = 70;
        public int blockGameLevel1Category3 = 90;

        public int findDifferencesCorrectDifference = 25;
        public int findDifferencesZoomInTime = 2000;
        public int findDifferencesLevel1Duration = 20000;
        public int findDifferencesLevel1NeccessaryDifferences = 4;
        public int findDifferencesLevel1Category1 = 50;
        public int findDifferencesLevel1Category2 = 70;
        public int findDifferencesLevel1Category3 = 90;

        public int matchMakingMillisToAfterGame = 2000;
        public int matchMakingLevel1UncoveredStart = 2500;
        public int matchMakingLevel1UncoveredFail = 1100;
        public int matchMakingLevel1FreeTrials = 2;
        public int matchMakingLevel1MaxPoints = 200;
        public int matchMakingLevel1ExtraTrialPenalty = 30;
        public int matchMakingLevel1CardAmount = 20;
        public int matchMakingLevel1Category1 = 50;
        public int matchMakingLevel1Category2 = 70;
        public int matchMakingLevel1Category3 = 90;

        /// <summary>
        /// Double rather than int, as are the rubber area modifier, answer multiplier and area
        /// below; every other numeric value here is an int.
        /// </summary>
        public double oneHandedMarginPartsWidth = 0.083;
        public int oneHandedBasePoints = 50;
        public int oneHandedPerRollBonus = 20;
        public int oneHandedGlowUpTime = 1000;
        public int oneHandedLevel1Duration = 16000;
        public int oneHandedLevel1RollAmount = 3;
        public int oneHandedLevel1RollerSpeed = 800;
        public int oneHandedLevel1Category1 = 50;
        public int oneHandedLevel1Category2 = 70;
        public int oneHandedLevel1Category3 = 95;

        public double rubberBoostAreaModificator = 1.2;
        public int rubberBasePoints = 80;
        public double rubberCorrectAnswerMultiplier = 1.2;
        public int rubberLevel1Duration = 20000;
        public double rubberLevel1Area = 0.03;
        public int rubberLevel1Category1 = 50;
        public int rubberLevel1Category2 = 70;
        public int rubberLevel1Category3 = 90;

        public int slingShotCorrectStrip = 20;
        public int slingShotMistrailPenalty = 10;
        public int slingShotLevel1Duration = 20000;
        public int slingShotLevel1Category1 = 50;
        public int slingShotLevel1Category2 = 70;
        public int slingShotLevel1Category3 = 90;

        public int spotDuration = 15000;
        /// <summary>
        /// Typed as LootType rather than a number, defaulting to C like the easter egg quality.
        /// </summary>
        public LootType spotLootType = LootType.C;
        public int spotPoints = 100;

        public int swapBoundTiles = 3;
        public int swapTotalTiles = 12;
        public int swapPointsPerTile = 10;
        /// <summary>
        /// The only negative default: swap scoring starts at -20.
        /// </summary>
        public int swapStartPoints = -20;
        public int swapLevel1Duration = 25000;
        public int swapLevel1Category1 = 50;
        public int swapLevel1Category2 = 70;
        public int swapLevel1Category3 = 95;
    }
}
