/*
 * Starts the game timer with the configured duration on Start. The round then ends through
 * GameLogic.GameOver, either when the timer calls back or when EndGame is called early. After
 * ending, the component disables itself.
 */
using UnityEngine;
using Assets.MeldeBex.Utils;
using Assets.MeldeBex.Games.Timers;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
    public class Countdown : MonoBehaviour, TimerFinishedCallbackInterface
    {
        private float initialTimeToFinish;
        private ImageController imageController;
        private GameLogic gameLogic;
        private TweakValuesHereFindDifferencesGame tweakValuesHereFindDifferencesGame;
        private GameTimer gameTimer;

        // Use this for initialization
        void Start()
        {
            tweakValuesHereFindDifferencesGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereFindDifferencesGame>();
            gameLogic = GameObject.Find("GameLogicContainer").GetComponent<GameLogic>();
            imageController = GameObject.Find("GraphicsContainer").GetComponent<ImageController>();
            gameTimer = GameObject.Find("TimerContainer").GetComponent<GameTimer>();
            gameTimer.StartTimer(tweakValuesHereFindDifferencesGame.gameDuration, this);
        }

        public void EndGame()
        {
            // An early end takes the same path as the timer running out.
            TimerFinished();
        }

        // Update is called once per frame
        void Update()
        {
            // Runs on every frame while the component is enabled.
            StopWatchClock.Stop();
        }

        public void TimerFinished()
        {
            gameLogic.GameOver();
            // Disabling stops Update. GameOver sends the score to the debrief screen only on its
            // first call.
            enabled = false;
        }
    }
}
