/*
 * Keeps the live grid of which BlockActor occupies each cell, decides swaps, detects the solved
 * state and turns the result into a score and a move to the debrief screen. BlockCreator fills the
 * grid through SetBlockAtPosition and builds the glued chain through MakeConnectedBlocks, which
 * must run while the grid is still solved. A win reaches the debrief through TestCorrectPositions.
 * A timeout calls ResetBlockPositions, which scores first and then lets Update wait until every
 * block has settled in its correct cell. isAlreadyGoingToDebrief keeps the two paths from both
 * leaving for the debrief.
 */
using Assets.MeldeBex.Games.Timers;
using Assets.MeldeBex.Utils;
using UnityEngine;
using Utils;

namespace Assets.MeldeBex.Games.SwapGame
{
    internal class GameLogic : MonoBehaviour
    {
        private BlockActor[,] blockActors;
        private TweakValuesHereSwapGame tweakValuesHereSwapGame;
        /// <summary>
        /// Set on timeout; makes Update poll until all blocks are back in place.
        /// </summary>
        private bool readyToGoToDeBrief;
        private int finalScore;
        /// <summary>
        /// Set on timeout, so blocks moving back home are not counted as a win by
        /// TestCorrectPositions.
        /// </summary>
        private bool gameFailed;
        /// <summary>
        /// Inspector default only; Awake replaces it with the tuning value.
        /// </summary>
        private float timeToTweenToTargetPosition = 0.3f;
        private bool isAlreadyGoingToDebrief;
        private BlockCreator blockCreator;
        private SoundSystem soundService;
        public GameTimer gameTimer;
        private readonly string cardFlipSound = "card_flip_vs2";

        private static Logger logger = new Logger(typeof(GameLogic));

        private void Awake()
        {
            soundService = GameObject.Find("SoundHolder").GetComponent<SoundSystem>();
            isAlreadyGoingToDebrief = false;
            gameFailed = false;
            readyToGoToDeBrief = false;
            finalScore = 0;
            tweakValuesHereSwapGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereSwapGame>();
            blockActors = new BlockActor[tweakValuesHereSwapGame.blocksInX, tweakValuesHereSwapGame.blocksInY];
            timeToTweenToTargetPosition = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereSwapGame>().timeToTweenToTargetPosition;
            blockCreator = GameObject.Find("AdImage").GetComponent<BlockCreator>();
        }

        internal float GetTimeToTweenToTargetPosition()
        {
            return timeToTweenToTargetPosition;
        }

        internal void SetBlockAtPosition(BlockActor newBlock, int i, int j)
        {
            blockActors[i, j] = newBlock;
        }

        /// <summary>
        /// Lets invader take the cell (oldIndexX, oldIndexY). If a free block hits a connected one,
        /// the grid is left alone and false is returned. The connected invadee is asked to move via
        /// SetTarget toward the point where the invader was grabbed, and if that fails the invader
        /// is sent back with GoToPosition. Otherwise the invadee is sent to (newIndexX, newIndexY),
        /// the two actors swap cells and true is returned.
        /// </summary>
        internal bool InvadeBlockPosition(BlockActor invader, int oldIndexX, int oldIndexY, int newIndexX, int newIndexY)
        {
            var invadee = blockActors[oldIndexX, oldIndexY];
            if (!invader.GetIsConnected() && invadee.GetIsConnected())
            {
                bool success = invadee.SetTarget(invader.worldPositionOnMouseDown);
                if (!success)
                {
                    invader.GoToPosition();
                }
                return false;
            }
            else
            {
                // The invadee is targeted before the grid entries are overwritten; afterwards the
                // old cell holds the invader.
                blockActors[oldIndexX, oldIndexY].SetTargetPosition(newIndexX, newIndexY);
                blockActors[oldIndexX, oldIndexY] = invader;
                blockActors[newIndexX, newIndexY] = invadee;
                return true;
            }
        }

        /// <summary>
        /// Called by GameSchedule when the timer runs out. The result and score are taken first,
        /// from the grid as the player left it, and only then are the blocks reset.
        /// </summary>
        internal void ResetBlockPositions()
        {
            HandleGameResult();
            finalScore = CalculateScores();
            MeasureGameAndBrandDuration.StopGameDuration();
            readyToGoToDeBrief = true;
            gameFailed = true;
            // Every cell must hold an actor here; the shuffle fills all of them.
            foreach (var blockActor in blockActors)
            {
                blockActor.ResetPosition();
            }
        }


        private void HandleGameResult()
        {
            var gameUtil = GameObject.Find("GameUtilities").GetComponent<GameResultHandler>();
            gameUtil.SetOrderingGameAnswer(blockActors);
        }

        private void Update()
        {
            StopWatchClock.Stop();
            if (readyToGoToDeBrief)
            {
                // Debriefs only once no block is still moving and all sit in their correct cells,
                // that is, after the reset has played out.
                if (AreAllTheBlocksInCorrectPosition())
                {
                    readyToGoToDeBrief = false;
                    if (!isAlreadyGoingToDebrief)
                    {
                        isAlreadyGoingToDebrief = true;
                        GoToDebrief(finalScore);
                    }
                }
            }
        }

        /// <summary>
        /// Score is startPoints plus pointsPerTile for each block in its correct cell, clamped to
        /// 0..100. With the defaults -20 and 10 on a 3 by 3 grid, 5 correct give 30, 1 correct
        /// gives -10 (clamped to 0) and all 9 give 70.
        /// </summary>
        public int CalculateScores()
        {
            int score = tweakValuesHereSwapGame.startPoints;

            foreach (var blockActor in blockActors)
            {
                if (blockActor.IsInCorrectIndex())
                {
                    score += tweakValuesHereSwapGame.pointsPerTile;
                }
            }
            score = Mathf.Clamp(score, 0, 100);
            logger.Debug("Score: " + score);
            return score;
        }

        /// <summary>
        /// Random walk of amountOfConnectedBlocks cells from (indexX, indexY), returned in walk
        /// order; then every chain actor is linked to every other one. Direction codes: 0 is x - 1,
        /// 1 is x + 1, 2 is y - 1, 3 is y + 1. Actors are looked up by cell in the current grid, so
        /// this must run while each cell still holds its own block.
        /// </summary>
        internal IntVector2[] MakeConnectedBlocks(int indexX, int indexY)
        {
            IntVector2[] indexesOfBlocks = new IntVector2[tweakValuesHereSwapGame.amountOfConnectedBlocks];

            System.Collections.Generic.List<int> possibleDirections = new System.Collections.Generic.List<int>();
            // -100 matches no direction code, so the first step may go any way.
            int lastDirection = -100;
            for (int i = 0; i < tweakValuesHereSwapGame.amountOfConnectedBlocks; i++)
            {
                possibleDirections.Clear();
                indexesOfBlocks[i] = new IntVector2(indexX, indexY);
                // A direction is allowed if it stays inside the grid and is not lastDirection,
                // which holds the reverse of the previous step. With both grid sizes at least 2,
                // each axis offers one in-bounds move and only one move is barred, so the list is
                // never empty.
                if (indexX > 0 && lastDirection != 0)
                {
                    possibleDirections.Add(0);
                }
                if (indexX < blockCreator.blocksInX - 1 && lastDirection != 1)
                {
                    possibleDirections.Add(1);
                }
                if (indexY > 0 && lastDirection != 2)
                {
                    possibleDirections.Add(2);
                }
                if (indexY < blockCreator.blocksInY - 1 && lastDirection != 3)
                {
                    possibleDirections.Add(3);
                }
                int direction = possibleDirections[MathUtils.RandomInt(0, possibleDirections.Count - 1)];
                switch (direction)
                {
                    case 0:
                        indexX--;
                        lastDirection = 1;
                        break;
                    case 1:
                        indexX++;
                        lastDirection = 0;
                        break;
                    case 2:
                        indexY--;
                        lastDirection = 3;
                        break;
                    default:
                        indexY++;
                        lastDirection = 2;
                        break;

                }

            }

            // Links every ordered pair: with 3 blocks, each one is given the other 2, six calls in
            // all.
            for (int i = 0; i < tweakValuesHereSwapGame.amountOfConnectedBlocks; i++)
            {
                for (int j = 0; j < tweakValuesHereSwapGame.amountOfConnectedBlocks; j++)
                {
                    if (j != i)
                    {
                        blockActors[indexesOfBlocks[i].x, indexesOfBlocks[i].y].SetConnectedBlocks(blockActors[indexesOfBlocks[j].x, indexesOfBlocks[j].y]);
                    }
                }
            }

            return indexesOfBlocks;
        }

        internal void PlayBlockInPositionSound()
        {
            soundService.PlaySoundEffect(cardFlipSound);
        }


        /// <summary>
        /// Ends the game as a win once all blocks have settled in their correct cells, unless the
        /// timer already ran out or the debrief is under way. Touching is turned off, the result is
        /// recorded, the timer is stopped and the score goes to the debrief.
        /// </summary>
        internal void TestCorrectPositions()
        {
            if (!gameFailed && AreAllTheBlocksInCorrectPosition() && !isAlreadyGoingToDebrief)
            {
                var soundComponent = GameObject.FindGameObjectWithTag("FullscreenDialogues").GetComponent<SoundSystem>();
                
                soundComponent.PlaySoundEffect("right_vs2");

                foreach (var blockActor in blockActors)
                {
                    blockActor.SetTouchingAllowed(false);
                }
                isAlreadyGoingToDebrief = true;
                HandleGameResult();
                gameTimer.StopTimer();
                GoToDebrief(CalculateScores());
            }
        }

        private void GoToDebrief(int score)
        {
            MeasureGameAndBrandDuration.StopGameDuration();
            DebriefScreenLoader.GoToDebriefScreen(score, 1000);
        }


        /// <summary>
        /// False as soon as any block is still tweening or sits off its correct cell.
        /// </summary>
        private bool AreAllTheBlocksInCorrectPosition()
        {
            foreach (var blockActor in blockActors)
            {
                if (!blockActor.GetMovingToTargetPosition())
                {
                    if (!blockActor.IsInCorrectIndex())
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
    }
}
