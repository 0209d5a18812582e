/*
 * Keeps the rules and score of the strip game. It holds each strip and holder by slot, scrambles
 * the strips onto the bottom row, draws a random order of target slots and judges each drop
 * against the current target. Strips report arrivals through BlockIsAtPosition, whose first call
 * starts the game and highlights the first target. Drops go through IsCorrectIndex, which scores,
 * counts tries and advances. After the last correct strip (outside integration) it passes order
 * and tries to GameResultHandler and sends all strips to the middle row, where the first arrival
 * opens the debrief.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.MeldeBex.Utils;
using Assets.MeldeBex.Games.Integration;
using Assets.MeldeBex.Games.Integration.SlingShotGame;
using Utils;

namespace Assets.MeldeBex.Games.SlingShotGame
{
	class GameLogicTT : MonoBehaviour
    {
        private BlockActorTT[] blockActors;
        private HolderActor[,] holderActors;
		private int blocksInX = 5;
		public TweakValuesHereSlingShotGame tweakValuesHereSlingShotGame;

        private float bottomRowPosition;
        private float topRowPosition;

        private float timeToTweenToTargetPosition = 0.1f;
        private bool gameStarted;

        /// <summary>
        /// Filled with 0..blocksInX-1 by Initialize and used up by GetNextCorrectIndex to build the
        /// random order, then set to null.
        /// </summary>
        List<int> remainingIndexes = new List<int>();

        private int nextCorrectIndex;
        private int finalScore;

        private static Logger logger = new Logger(typeof(GameLogicTT));

        private int pointsPerCorrectStrip = 20;
        private int pointLossPerMistrail = 10;
        private int currectScore;
		public PointsGainedTextController pointsGainedTextController;
		public PointsGainedTextController pointsGainedTextShadowController;
		public BlockCreatorTT blockCreator;
		public HandActorSlingShotGameIntegration handActorSlingShotGameIntegration;

		public BoostLineActor boostLineActor;
        private bool hasAlreadyGoneToDebrief;
        /// <summary>
        /// order[k] is the slot to fill k-th; tries[k] counts drops made while that slot was the
        /// target, with -1 meaning never tried.
        /// </summary>
        private int[] order;
        private int[] tries;
        private readonly string correctSound = "right_vs2";
        private readonly string wrongSound = "wrong";
        private SoundSystem soundService;
        private int currentCorrectIndex;

        internal float getBottomRowPosition() {
            return bottomRowPosition;
        }

        internal float getTopRowPosition() {
            return topRowPosition;
        }

        internal void Initialize() {
            soundService = GameObject.Find("SoundHolder").GetComponent<SoundSystem>();
			hasAlreadyGoneToDebrief = false;
			currectScore = 0;
			gameStarted = false;
			if(tweakValuesHereSlingShotGame != null) {
				blocksInX = tweakValuesHereSlingShotGame.blocksInX;
				timeToTweenToTargetPosition = tweakValuesHereSlingShotGame.timeToTweenToTargetPosition;
				pointsPerCorrectStrip = tweakValuesHereSlingShotGame.pointsPerCorrectStrip;
				pointLossPerMistrail = tweakValuesHereSlingShotGame.pointLossPerMistrail;
			}

            tries = new int[blocksInX];
            for (int i = 0; i < tries.Length; i++) {
                tries[i] = -1;
            }
            blockActors = new BlockActorTT[blocksInX];
            holderActors = new HolderActor[blocksInX,2];
            for (int i = 0; i < blockActors.Length; i++) {
                remainingIndexes.Add(i);
            }
        }
        
        internal void SetBlockAtPosition (BlockActorTT newBlock, int i) {
            blockActors[i] = newBlock;
        }

        internal void SetHolderAtPosition (HolderActor newHolder, int i, int j) {
            holderActors[i,j] = newHolder;
        }

        public int CalculateScores () {
            GameResultHandler gameResultHandler = GameObject.Find("GameUtilities").GetComponent<GameResultHandler>();
            gameResultHandler.SetSelectingGameAnswers(order, tries);
            finalScore = currectScore;
            return currectScore;
        }
        
        internal void ResetBlockPositions () {
			GameObject timerContainer = GameObject.Find("TimerContainer");
			Destroy(timerContainer);
			if(tweakValuesHereSlingShotGame != null && tweakValuesHereSlingShotGame.IsBoostActive) {
				boostLineActor.FadeOutLine();
			}
			// foreach visits every cell of the 2D array; the null check covers the bottom row that
			// integration leaves empty.
			foreach (HolderActor holderActor in holderActors) {
				if(holderActor != null) {
					holderActor.gameObject.SetActive(false);
				}
			}
			
			foreach(BlockActorTT blockActor in blockActors) {
				blockActor.ResetPosition();
			}
        }
        
        internal void moveBlocksToRandomPositions () {
            // This local list is separate from the remainingIndexes field that GetNextCorrectIndex
            // uses.
            List<int> remainingIndexes = new List<int>();

            for(int i = 0; i < blockActors.Length; i++) {
                remainingIndexes.Add(i);
            }
			
            // Fills slots from the last down, giving each a random remaining strip whose correct
            // index isn't that slot; only forced picks can land in their own slot. With 3 strips:
            // slot 2 gets 0 or 1, say 0; slot 1 must then take 2; slot 0 takes 1.
            for(int i = blockActors.Length-1; i > -1; i--) {
                int randomIndexBeingMoved = -100;
				
				// In integration the last slot always gets the last strip, and that strip is given
				// to the hand actor.
				if(blockCreator.isIntegration && i == blockActors.Length - 1) {
					randomIndexBeingMoved = blockActors.Length - 1;
					if(handActorSlingShotGameIntegration != null) {
						handActorSlingShotGameIntegration.SetBlockActor(blockActors[randomIndexBeingMoved]);
					}
				}
				else if (remainingIndexes.Count > 1) {
                    do {
                        // The retry loop ends because, with two or more strips left, at least one
                        // has a correct index other than this slot's.
                        randomIndexBeingMoved = remainingIndexes[MathUtils.RandomInt(0,remainingIndexes.Count - 1)];
                    } while(blockActors[i].GetCorrectIndex() == randomIndexBeingMoved);
                }
                else {
                    randomIndexBeingMoved = remainingIndexes[0];
                }
                BlockActorTT blockActor = blockActors[randomIndexBeingMoved];
				blockActor.SetTargetPosition(i, PositionsY.BOTTOM);
                remainingIndexes.Remove(randomIndexBeingMoved);
            }

            int correct = 0;
            foreach(BlockActorTT blockActor in blockActors) {
                if(blockActor.IsInCorrectIndex()) {
                    correct++;
                }
            }
        }

        internal void SetTopRowYPosition (float topRowPosition) {
            this.topRowPosition = topRowPosition;
        }

        internal void SetBottomRowYPosition(float bottomRowPosition) {
            this.bottomRowPosition = bottomRowPosition;
        }

        internal float GetTimeToTweenToTargetPosition (){ 
            return timeToTweenToTargetPosition;
        }

        internal void BlockIsAtPosition (PositionsY positionY) {
            // Every strip arrival lands here; the first one starts the game clock and highlights
            // the first target.
            if(!gameStarted) {
				if(tweakValuesHereSlingShotGame != null) {
					MeasureGameAndBrandDuration.StartGameDuration();
				}
				gameStarted = true;
                ChooseNextHighlightedBlock();
            }

            // MIDDLE is the row ResetPosition uses; the flag keeps the debrief from loading more
            // than once.
            if(positionY == PositionsY.MIDDLE && !hasAlreadyGoneToDebrief) {
                hasAlreadyGoneToDebrief = true;
                DebriefScreenLoader.GoToDebriefScreen(finalScore, 1000);
            }
        }

        private int GetNextCorrectIndex() {
            // Built on the first call: each step draws a random remaining slot and removes it,
            // giving a random order, and integration forces the first pick to the last strip.
            // currentCorrectIndex goes from -1 to 0 on that call.
            if(order == null) {
                order = new int[blocksInX];
                
                currentCorrectIndex = -1;
                for (int i = 0; i < order.Length; i++) {
                    int randomIndexNow;
					if(blockCreator.isIntegration && remainingIndexes.Count == blockActors.Length) { //The last block being created on screen
						randomIndexNow = blockActors.Length - 1;
					}
					else {
						randomIndexNow = MathUtils.RandomInt(0,remainingIndexes.Count - 1);
					}
					order[i] = remainingIndexes[randomIndexNow];
                    remainingIndexes.RemoveAt(randomIndexNow);
                }
                remainingIndexes = null;
            }
            currentCorrectIndex++;
            return order[currentCorrectIndex];
        }
        
        private void ChooseNextHighlightedBlock() {
            foreach (HolderActor holderActor in holderActors) {
                if(holderActor != null) {
                    holderActor.ActivateHighLight(false);
                }
            }
            nextCorrectIndex = GetNextCorrectIndex();
            holderActors[nextCorrectIndex,1].ActivateHighLight(true);
			if(tweakValuesHereSlingShotGame != null && tweakValuesHereSlingShotGame.IsBoostActive) {
				boostLineActor.TestCurrentHolderActor(holderActors[nextCorrectIndex,1]);
			}
        }

        internal bool IsCorrectIndex(int index) {
            // The first drop for a target turns -1 into 1, so tries[k] ends as the number of drops
            // on target k; one miss then a hit gives 2.
            if(tries[currentCorrectIndex] == -1) {
                tries[currentCorrectIndex] = 0;
            }
            tries[currentCorrectIndex]++;

            // A hit adds pointsPerCorrectStrip and a miss subtracts pointLossPerMistrail, with no
            // floor; 5 strips at 20 with 3 misses at 10 gives 70.
            bool isCorrect = nextCorrectIndex == index;
            if(isCorrect) {
                currectScore += pointsPerCorrectStrip;
				if(pointsGainedTextController != null) {
					pointsGainedTextController.FlashScoreText(true);
					pointsGainedTextShadowController.FlashScoreText(true);
				}
				if(currentCorrectIndex < order.Length - 1) {
                    ChooseNextHighlightedBlock();
                }
                else {
					// Outside integration, the final hit resets every strip and returns false, so
					// the dropped strip follows the reset target rather than the top row; in
					// integration it returns true and shows the PerfectTextActor instead.
					if(!blockCreator.isIntegration) {
						finalScore = CalculateScores();
						ResetBlockPositions();
						soundService.PlaySoundEffect(correctSound);
						return false;
					}
					soundService.PlaySoundEffect(correctSound);
					GameObject.Find("Perfekt!").GetComponent<PerfectTextActor>().ShowText();
					return true;
				}
            }
            else {
				if(pointsGainedTextController != null) {
					pointsGainedTextController.FlashScoreText(false);
					pointsGainedTextShadowController.FlashScoreText(false);
				}
				currectScore -= pointLossPerMistrail;
            }
			logger.Debug("currectScore: "+currectScore);
            if(isCorrect) {
                soundService.PlaySoundEffect(correctSound); 
            }
            else {
                soundService.PlaySoundEffect(wrongSound);   
            }
            return isCorrect;
        }
    }
}
