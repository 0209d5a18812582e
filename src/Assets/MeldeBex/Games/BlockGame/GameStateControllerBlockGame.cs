/*
 * Runs the block game's intro and its handoff to the question screen. HexagonCreator passes in the
 * grid, and a timed sequence then marks a random path of ten hexagons one by one. It then clears
 * their colours, enables the ad collider and starts either the game timer or the integration hand
 * animation. The path cursor (horizontalIndex, verticalIndex, indexForExtraBlock) is set in
 * HexagonsWereCreated and advanced by each timed ChooseNewHexagon call. When the timer ends, or
 * the touch detector counts ten correct blocks, GoToQuestionScreen either sends a very low score
 * to debrief or switches the scene to the question view.
 */
using System;
using System.Threading;
using Assets.MeldeBex.Games.Integration.BlockGame;
using Assets.MeldeBex.Games.Timers;
using UnityEngine;
using Utils;
using Random = System.Random;

namespace Assets.MeldeBex.Games.BlockGame {
    class GameStateControllerBlockGame : MonoBehaviour, TimerFinishedCallbackInterface {

        public Camera ourCamera;

        private GameObject[,] hexagons;
        /// <summary>
        /// This default is replaced in Awake by the TweakValuesHere setting.
        /// </summary>
        private float timeBetweenHexagonAppearances = 0.1f;
        private Collider2D adCollider;
        private readonly string createTrailSound = "create_trail";
        private Random rand = new Random();
        private TweakValuesHereBlockGame tweakValuesHereBlockGame;
        private bool isAlreadyGoingToDebrief;
        private static Logger logger = new Logger(typeof(GameStateControllerBlockGame));
        private int verticalIndex;
        private GameObject questionLogicContainer;
        private GameTimer gameTimer;
        private SoundSystem soundService;
        private int horizontalIndex;
        private int indexForExtraBlock;
        public HandActorBlockGameIntegration handActorBlockGameIntegration;

        /// <summary>
        /// Called from HexagonCreator.Start; Awake on this object has already run, so soundService
        /// and the reveal interval are set.
        /// </summary>
        internal void HexagonsWereCreated(GameObject[,] hexagons) {
            this.hexagons = hexagons;
            // The ad collider gates touch handling in HexagonTouchDetector, so it stays off until
            // the path reveal is finished.
            adCollider = GetComponent<Collider2D>();
            adCollider.enabled = false;
            questionLogicContainer = GameObject.Find("QuestionLogicContainer");
            if (questionLogicContainer != null) {
                questionLogicContainer.SetActive(false);
            }
            tweakValuesHereBlockGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereBlockGame>();
            // The path starts at first index 0 to 3 with second index 0, all of which exist in the
            // grid. The sideways extra step happens at a second index from 0 to 8.
            horizontalIndex = rand.Next(0, 4);
            indexForExtraBlock = rand.Next(0, 9);
            logger.Debug("indexForExtraBlock: " + indexForExtraBlock);
            ChooseHexagonsForPath();
            isAlreadyGoingToDebrief = false;
        }

        private void Awake() {
            MusicService.stopMusic();
            soundService = GameObject.Find("SoundHolder").GetComponent<SoundSystem>();
            timeBetweenHexagonAppearances = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereBlockGame>().timeBetweenHexagonAppearances;
            var timerContainer = GameObject.Find("TimerContainer");
            if (timerContainer != null) {
                gameTimer = timerContainer.GetComponent<GameTimer>();
            }
        }

        /// <summary>
        /// Hexagon k is marked at k intervals, and the final step runs one interval after the
        /// tenth; with 0.1 the marks fall at 0.1 to 1.0 and the start at 1.1.
        /// </summary>
        private void ChooseHexagonsForPath() {
            for (int i = 0; i < 10; i++) {
                StartCoroutine(Utils.Timer.Start(timeBetweenHexagonAppearances * (i + 1),
                        delegate () {
                            ChooseNewHexagon();
                        }
                ));
            }
            StartCoroutine(Utils.Timer.Start(timeBetweenHexagonAppearances * 11,
                        delegate () {
                            MakeAllHexagonClear();
                            adCollider.enabled = true;
                            if (gameTimer != null) {
                                // Game duration is measured only outside integration mode.
                                if (!tweakValuesHereBlockGame.isIntegration) {
                                    MeasureGameAndBrandDuration.StartGameDuration();
                                }
                                // Passing this registers TimerFinished as the callback for the end
                                // of the timer.
                                gameTimer.StartTimer(tweakValuesHereBlockGame.gameDuration, this);
                            } else if (handActorBlockGameIntegration != null) {
                                handActorBlockGameIntegration.StartAnimation();
                            }
                        }
                ));
        }

        private void MakeAllHexagonClear() {
            foreach (GameObject hexagon in hexagons) {
                if (hexagon) {
                    HexagonActor hexagonActor = hexagon.GetComponent<HexagonActor>();
                    if (hexagonActor) {
                        hexagonActor.ChangeToNormalColor();
                    }
                }
            }
        }

        /// <summary>
        /// Marks the current cell, then moves the cursor. A normal step raises the second index and
        /// keeps the first index or raises it by one, whichever cell exists. The single extra step
        /// stays on the same second index and moves one cell sideways, so nine normal steps plus
        /// one extra make ten marked cells.
        /// </summary>
        private void ChooseNewHexagon() {
            soundService.PlaySoundEffect(createTrailSound);
            hexagons[horizontalIndex, verticalIndex].GetComponent<HexagonActor>().SetAsRightChoice();
            // In integration mode the cell reached at second index 2 and one neighbour become the
            // hand's two block positions. The extra step is pushed from 2 to 3 so it doesn't move
            // the cursor off that pair.
            if (tweakValuesHereBlockGame.isIntegration && verticalIndex == 2) {
                if (indexForExtraBlock == 2) {
                    indexForExtraBlock++;
                }
                handActorBlockGameIntegration.SetBlockPosition(hexagons[horizontalIndex, verticalIndex].transform.position, 0);
                if (hexagons[horizontalIndex + 1, verticalIndex] != null) {
                    handActorBlockGameIntegration.SetBlockPosition(hexagons[horizontalIndex + 1, verticalIndex].transform.position, 1);
                } else {
                    handActorBlockGameIntegration.SetBlockPosition(hexagons[horizontalIndex - 1, verticalIndex].transform.position, 1);
                }
            }
            if (indexForExtraBlock == verticalIndex) {
                // Setting -100 stops any later second index from matching, so the extra step
                // happens only once.
                indexForExtraBlock = -100;
                // At first index 0 the step goes up unless that cell is missing; otherwise a coin
                // flip picks the direction, falling back to the other side if the chosen cell
                // doesn't exist.
                if (rand.Next(0, 2) == 0 || horizontalIndex == 0) {
                    if (hexagons[horizontalIndex + 1, verticalIndex]) {
                        horizontalIndex++;
                    } else {
                        horizontalIndex--;
                    }
                } else {
                    if (hexagons[horizontalIndex - 1, verticalIndex]) {
                        horizontalIndex--;
                    } else {
                        horizontalIndex++;
                    }
                }
            } else {
                verticalIndex++;
                // The tenth call raises the second index to 9, which is outside the 9-wide grid,
                // so no neighbour is looked up.
                if (verticalIndex < 9) {
                    // Half the time the step tries first index + 1 and falls back to the same
                    // index. Otherwise it keeps the index and moves up only when that cell is
                    // missing.
                    if (rand.Next(0, 2) == 0) {
                        horizontalIndex++;
                        if (!hexagons[horizontalIndex, verticalIndex]) {
                            horizontalIndex--;
                        }
                    } else {
                        if (!hexagons[horizontalIndex, verticalIndex]) {
                            horizontalIndex++;
                        }
                    }
                }
            }
            logger.Debug("horizontalIndex: " + horizontalIndex);
            logger.Debug("verticalIndex: " + verticalIndex);
        }

        internal void GoToQuestionScreen(int totalPoints) {

            // A score of -20 or lower skips the question and goes straight to debrief; the flag
            // keeps repeated calls from triggering it twice.
            if (totalPoints < -19) {
                if (!isAlreadyGoingToDebrief) {
                    isAlreadyGoingToDebrief = true;
                    MeasureGameAndBrandDuration.StopGameDuration();
                    DebriefScreenLoader.GoToDebriefScreen(0, 0);
                }
            } else {
                // The question view replaces the board: full-screen blur, the points calculator
                // gets the score, the timer is hidden, the camera is reset to size 5 at the origin
                // and every hexagon is deactivated.
                GameObject.Find("BlurredBackgroundCreatorContainer").GetComponent<BlurredBackgroundCreatorBlockGame>().SetFullScreenBlurring();
                GameObject.Find("PointsCalculator").GetComponent<PointsCalculatorBlockGame>().setAmountOfScoresBeforeAskingQuestion(totalPoints);
                questionLogicContainer.SetActive(true);
                gameTimer.gameObject.SetActive(false);
                ourCamera.orthographicSize = 5;
                ourCamera.transform.position = new Vector3(0, 0, -10);
                foreach (GameObject hexagon in hexagons) {
                    if (hexagon != null) {
                        hexagon.SetActive(false);
                    }
                }
            }
        }

        public void TimerFinished() {
            GoToQuestionScreen(GetComponent<HexagonTouchDetector>().GetTotalPoints());
        }
    }
}
