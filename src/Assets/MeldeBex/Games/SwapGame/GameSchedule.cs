/*
 * Runs the phases of one swap round. BlockCreator calls StartGame after shuffling, which hides the
 * blocks and starts the countdown animation. When the countdown ends, GoToGame shows the blocks,
 * hides the full image and starts the timer with this object as callback. TimerFinished then hands
 * the timeout to GameLogic.
 */
using Assets.MeldeBex.Games.Timers;
using UnityEngine;

namespace Assets.MeldeBex.Games.SwapGame
{
    internal class GameSchedule : GameSchedulePrototype, TimerFinishedCallbackInterface
    {
        private GameObject blockContainer;
        private GameObject adImage;
        private GameObject counterText;
        private GameLogic gameLogic;
        private TweakValuesHereSwapGame tweakValuesHereSwapGame;
        private GameTimer gameTimer;

        void Awake()
        {
            counterText = GameObject.Find("CounterText");
            gameLogic = GameObject.Find("GameLogicContainer").GetComponent<GameLogic>();
            tweakValuesHereSwapGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereSwapGame>();
            gameTimer = GameObject.Find("TimerContainer").GetComponent<GameTimer>();
        }

        /// <summary>
        /// The containers are looked up here rather than in Awake, so GoToGame needs StartGame to
        /// have run first.
        /// </summary>
        internal void StartGame()
        {
            blockContainer = GameObject.Find("BlockContainer");
            adImage = GameObject.Find("AdImage");
            blockContainer.SetActive(false);
            counterText.SetActive(true);
            counterText.GetComponent<CounterTextController>().ResetAnimation();
        }

        internal override void GoToGame()
        {
            MeasureGameAndBrandDuration.StartGameDuration();
            blockContainer.SetActive(true);
            adImage.SetActive(false);
            gameTimer.StartTimer(tweakValuesHereSwapGame.gameduration, this);
        }

        /// <summary>
        /// Timer ran out: GameLogic scores the board and sends the blocks home.
        /// </summary>
        public void TimerFinished()
        {
            gameLogic.ResetBlockPositions();
        }
    }
}
