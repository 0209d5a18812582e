/*
 * Sequences a round of the wiping game. Start locks the answer buttons, registers itself as the
 * question listener, and keeps wiping off while the question is shown for
 * timeToShowQuestionAtStart seconds. After that it starts the game timer, enables wiping and hides
 * the question. When the timer calls TimerFinished, wiping stops, the camera is reset, and the
 * question returns with its buttons enabled. An answer sets the points, and LeavingQuestionScreen
 * opens the debrief with them just once.
 */
using Assets.MeldeBex.Games.QuestionScreen;
using Assets.MeldeBex.Games.Timers;
using Assets.MeldeBex.Utils;
using UnityEngine;

namespace Assets.MeldeBex.Games.RubberGame
{

    public class GameFlowController : MonoBehaviour, AnswerListenerInterface, TimerFinishedCallbackInterface
    {
        private static Logger logger = new Logger(typeof(GameFlowController));

        public GameTimer gameTimer;

        public Camera ourCamera;

        private float timeSinceStart;

        private SteamWiper steamWiper;
        private TweakValuesHereRubberGame tweakValuesHereRubberGame;

        private float timeToShowQuestionAtStart;
        private bool hasQuestionShowFinishedInitially;

        private AnswerButtonListener[] answerButtonListeners;
        private GameObject questionLogicContainer;

        private bool hasSwipingTimeEnded;

        private QuestionLogic questionLogic;

        private bool isAlreadyGoingToDebrief;  //hack-fix: coins would not appear in debrief scene because of that

        private int amountOfPoints;

        public GameObject boostGameObject;

        void Start()
        {
            isAlreadyGoingToDebrief = false;
            amountOfPoints = 0;
            timeSinceStart = 0;

            steamWiper = GameObject.Find("SteamImage").GetComponent<SteamWiper>();
            tweakValuesHereRubberGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereRubberGame>();
            timeToShowQuestionAtStart = tweakValuesHereRubberGame.timeToShowQuestionAtStart;

            questionLogicContainer = GameObject.Find("QuestionLogicContainer");

            questionLogic = questionLogicContainer.GetComponent<QuestionLogic>();
            answerButtonListeners = questionLogicContainer.GetComponentsInChildren<AnswerButtonListener>();
            
            // The buttons stay unusable while the question is only displayed; TimerFinished
            // enables them again.
            foreach (var answerButtonListener in answerButtonListeners)
            {
                answerButtonListener.SetActive(false);
                answerButtonListener.GetComponent<UnityEngine.UI.Button>().interactable = false;
            }


            hasQuestionShowFinishedInitially = false;
            hasSwipingTimeEnded = false;

            questionLogic.setQuestionAnswerListener(this);

            steamWiper.isTouchEnabled = false;

            // Runs once, after the question-only phase. The duration measurement starts here and
            // is stopped again when an answer is tapped.
            StartCoroutine(Timer.Start(timeToShowQuestionAtStart, () =>
            {
                MeasureGameAndBrandDuration.StartGameDuration();

                gameTimer.gameObject.SetActive(true);
                gameTimer.StartTimer(tweakValuesHereRubberGame.gameDuration, this);
                hasQuestionShowFinishedInitially = true;

                steamWiper.isTouchEnabled = true;

                questionLogicContainer.SetActive(false);
            }));
        }

        void Update()
        {

            StopWatchClock.Stop();
        }

        #region AnswerListenerInterface

        /// <summary>
        /// Points are the wiped share times the base points, multiplied on a correct answer and
        /// rounded up. 40 base points with a multiplier of 1.5 give 60, and 40.2 with a wrong
        /// answer gives 41.
        /// </summary>
        public void QuestionWasAnswered(bool wasQuestionAnsweredCorrectly)
        {
            float points = (float)steamWiper.getNumberOfPoints();
            if (wasQuestionAnsweredCorrectly == true)
            {
                points = (float)(points * tweakValuesHereRubberGame.correctAnswerMultiplier);
            }
            amountOfPoints = Mathf.CeilToInt(points);
        }

        public void LeavingQuestionScreen()
        {
            if (isAlreadyGoingToDebrief == false) //Making sure, that we don't get duplicates for no reason!!!
            {
                // The flag is set before the scene change, so later calls from other timers do
                // nothing.
                isAlreadyGoingToDebrief = true;

                MeasureGameAndBrandDuration.StopGameDuration();

                DebriefScreenLoader.GoToDebriefScreen(amountOfPoints, 0);
            }
        }

        #endregion

        #region TimerFinishedCallbackInterface

        public void TimerFinished()
        {
            boostGameObject.SetActive(false);
            // Restores the default view, size 5 at z -10, for the question screen.
            ourCamera.orthographicSize = 5;
            ourCamera.transform.position = new Vector3(0, 0, -10);

            hasSwipingTimeEnded = true;

            steamWiper.isTouchEnabled = false;
            questionLogicContainer.SetActive(true);

            foreach (var answerButtonListener in answerButtonListeners)
            {
                answerButtonListener.SetActive(true);
            }
        }
        #endregion
    }
}
