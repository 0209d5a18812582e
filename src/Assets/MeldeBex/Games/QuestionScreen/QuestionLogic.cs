/*
 * Runs the question screen. Start loads the question and answers from QuestionService and shows
 * the question text. It then deals the answers to the child answer buttons in random order, naming
 * each button after its answer index. A tap comes back through QuestionWasAnswered, which locks
 * all buttons, plays the right or wrong sound, and reports to the GameResultHandler and to the
 * listener set by setQuestionAnswerListener. The answer at index 0 counts as correct.
 * ReadyToGoToDebrief also calls that listener, so the listener must be set before any answer.
 */
using UnityEngine;

using System.Collections.Generic;
using com.jalvaria.core.entities.game;
using UnityEngine.UI;
using Utils;

namespace Assets.MeldeBex.Games.QuestionScreen
{
    public class QuestionLogic : MonoBehaviour
    {
        protected bool isQuestionAnswered;

        /// <summary>
        /// Placeholder values; Start overwrites both through the out parameters.
        /// </summary>
        protected string[] answers = new string[] { "CAT", "DOG", "MOUSE", "HORSE" };
        protected string question = "Which animal is related to lion?";

        private readonly string correctSound = "right_vs2";
        private readonly string wrongSound = "wrong";

        protected AnswerListenerInterface listener;
        protected AnswerButtonListener[] answerButtonListeners;

        private static Logger logger;

        protected SoundSystem soundService;

        void Start()
        {
            soundService = GameObject.Find("SoundHolder").GetComponent<SoundSystem>();
            logger = new Logger(typeof(QuestionLogic));

            List<QuestionAnswer> questionAnswers;
            Services.QuestionService.GetQuestionAndAnswer(out question, out answers, out questionAnswers);

            // A wrong count or a null entry is only logged and dealing still goes ahead. answers
            // and questionAnswers need at least one entry per child button.
            if (answers.Length != 4)
            {
                logger.Error("Not 4 answers");
            }
            for (int i = 0; i < answers.Length; i++)
            {
                if (answers[i] == null)
                {
                    logger.Error("Answer is null");
                }
            }

            isQuestionAnswered = false;
            GameObject.Find("QuestionText").GetComponent<Text>().text = question;

            answerButtonListeners = GetComponentsInChildren<AnswerButtonListener>();

            //add answers to random list
            List<AnswerButtonListener> answerButtonListenerList = new List<AnswerButtonListener>();
            for (int i = 0; i < answerButtonListeners.Length; i++)
            {
                answerButtonListenerList.Add(answerButtonListeners[i]);
            }

            // Each pass picks a random remaining button and removes it from the list, so no button
            // is dealt twice. Naming it i lets AnswerButtonListener report the index as the name's
            // first character.
            for (int i = 0; i < answerButtonListeners.Length; i++)
            {
                int randomIndex = MathUtils.RandomInt(0, answerButtonListenerList.Count - 1);
                AnswerButtonListener selector = answerButtonListenerList[randomIndex];
                selector.setButtonListener(this, answers[i], questionAnswers[i]);
                selector.name = i.ToString();
                answerButtonListenerList.Remove(selector);
            }
        }

        internal void ResetAnswers()
        {
            foreach (AnswerButtonListener listener in answerButtonListeners)
            {
                listener.Reset();
                listener.SetActive(true);
            }
            isQuestionAnswered = false;
        }

        internal bool getIsQuestionAnswered()
        {
            return isQuestionAnswered;
        }

        private bool GetWasQuestionAnsweredCorrectly(char indexOfAnswer)
        {
            // Index 0 is treated as the right answer, matching the order that QuestionService
            // returns.
            return indexOfAnswer == '0';
        }

        /// <summary>
        /// The buttons are locked and the sound plays in every case. Reporting to the handler and
        /// the listener happens only when a GameUtilities object is in the scene.
        /// </summary>
        internal void QuestionWasAnswered(char indexOfAnswer, QuestionAnswer questionAnswer)
        {
            foreach (AnswerButtonListener selector in answerButtonListeners)
            {
                selector.SetActive(false);
            }
            var wasAnswerCorrect = GetWasQuestionAnsweredCorrectly(indexOfAnswer);
            if (wasAnswerCorrect == true)
            {
                soundService.PlaySoundEffect(correctSound);
            }
            else
            {
                soundService.PlaySoundEffect(wrongSound);
            }
            GameObject gameUtilities = GameObject.Find("GameUtilities");
            if (gameUtilities != null)
            {
                GameResultHandler handler = gameUtilities.GetComponent<GameResultHandler>();
                handler.SetQuestionGameAnswer(questionAnswer, wasAnswerCorrect);
                listener.QuestionWasAnswered(wasAnswerCorrect);
            }

            isQuestionAnswered = true;
        }

        internal void ReadyToGoToDebrief()
        {
            listener.LeavingQuestionScreen();
        }

        internal void setQuestionAnswerListener(AnswerListenerInterface listener)
        {
            this.listener = listener;
        }
    }
}
