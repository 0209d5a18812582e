/*
 * Ends the spot game in one of two ways. Answering the question records whether the answer was
 * right and stops the timer; leaving the question screen then sends the maximum or minimum score
 * to the debrief screen. If the timer finishes, the debrief screen is shown with a score of 0.
 * Awake finds the tweak values and question objects by name. Start registers this object as the
 * answer listener and enables every answer button.
 */
using UnityEngine;

using Assets.MeldeBex.Games.Timers;

namespace Assets.MeldeBex.Games.SpotGame {
    public class GameLogicSpotGame : MonoBehaviour, QuestionScreen.AnswerListenerInterface, TimerFinishedCallbackInterface {
        #region attributes, values, objects, variables

        private static Logger logger = new Logger(typeof(GameLogicSpotGame));

        private bool hasQuestionBeenShown;
        private GameObject questionLogicContainer;

        private bool wasQuestionAnsweredCorrectly;

        private TweakValuesHereSpotGame tweakValuesHereSpotGame;
        private QuestionScreen.QuestionLogic questionLogic;

        private QuestionScreen.AnswerButtonListener[] answerButtonListeners;

        public GameObject gameTimerGameObject;
        public Timers.GameTimer gameTimer;

        #endregion

        #region public methods

        public void QuestionWasAnswered(bool wasQuestionAnsweredCorrectly) {
            logger.Debug("QuestionWasAnswered: " + wasQuestionAnsweredCorrectly);
            this.wasQuestionAnsweredCorrectly = wasQuestionAnsweredCorrectly;
            gameTimer.StopTimer();
        }

        /// <summary>
        /// Prevents loading the debrief screen twice when LeavingQuestionScreen is called more than
        /// once.
        /// </summary>
        bool isAlreadyGoingToDebrief;

        public void LeavingQuestionScreen() {
            if (!isAlreadyGoingToDebrief) {
                logger.Debug("LeavingQuestionScreen");
				isAlreadyGoingToDebrief = true;
                MeasureGameAndBrandDuration.StopGameDuration();
                DebriefScreenLoader.GoToDebriefScreen(getNumberOfScored(), 0);
            }
        }
        #endregion

        #region private methods

        private int getNumberOfScored() {
            // Scoring is all or nothing. A correct answer gives the maximum score, for example the
            // default of 300, and anything else gives the minimum score.
            if (wasQuestionAnsweredCorrectly) {
                return tweakValuesHereSpotGame.getMaximumScore();
            } else {
                return tweakValuesHereSpotGame.getMinimumScore();
            }
        }

        void Awake() {
            isAlreadyGoingToDebrief = false;
            tweakValuesHereSpotGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereSpotGame>();

            questionLogicContainer = GameObject.Find("QuestionLogicContainer");
            questionLogic = questionLogicContainer.GetComponent<QuestionScreen.QuestionLogic>();

            answerButtonListeners = questionLogicContainer.GetComponentsInChildren<QuestionScreen.AnswerButtonListener>();
        }

        void Start() {
            // Reset here, so leaving the question screen without a recorded answer scores the
            // minimum.
            wasQuestionAnsweredCorrectly = false;

            questionLogic.setQuestionAnswerListener(this);

            foreach (QuestionScreen.AnswerButtonListener answerButton in answerButtonListeners) {
                answerButton.SetActive(true);
            }
        }

        #endregion

        public void TimerFinished() {
            // Running out of time reports a score of 0, not the minimum score.
            MeasureGameAndBrandDuration.StopGameDuration();
            DebriefScreenLoader.GoToDebriefScreen(0, 0);
        }
    }
}
