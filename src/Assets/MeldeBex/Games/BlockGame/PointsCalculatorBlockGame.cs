/*
 * Keeps the block game's score while a question is shown. Awake registers this object with the
 * scene's QuestionLogic as its answer listener, and setAmountOfScoresBeforeAskingQuestion seeds
 * the score. A correct answer adds the configured bonus. Leaving the question screen sends the
 * total to the debrief screen once and then deactivates this object.
 */
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Games.QuestionScreen;
using UnityEngine;
using Utils;

namespace Assets.MeldeBex.Games.BlockGame
{

    class PointsCalculatorBlockGame : MonoBehaviour, AnswerListenerInterface
    {
        /// <summary>
        /// Score carried from the game into the question screen; the setter overwrites it instead
        /// of adding to it.
        /// </summary>
        private int amountOfScores;
        private TweakValuesHereBlockGame tweakValuesHereBlockGame;
        private GameObject questionLogicContainer;
        private QuestionLogic questionLogic;
        private bool isAlreadyGoingToDebrief;

        void Awake()
        {
            tweakValuesHereBlockGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereBlockGame>();
            questionLogicContainer = GameObject.Find("QuestionLogicContainer");
            questionLogic = questionLogicContainer.GetComponent<QuestionLogic>();
            questionLogic.setQuestionAnswerListener(this);
            isAlreadyGoingToDebrief = false;
        }

        internal void setAmountOfScoresBeforeAskingQuestion(int amountOfScores)
        {
            this.amountOfScores = amountOfScores;
        }

        public void QuestionWasAnswered(bool wasQuestionAnsweredCorrectly)
        {
            if (wasQuestionAnsweredCorrectly)
            {
                // Example: 40 points with correctAnswerBonus 10 gives 50. A wrong answer leaves
                // the score unchanged.
                amountOfScores += tweakValuesHereBlockGame.correctAnswerBonus;
            }
        }

        public void LeavingQuestionScreen()
        {
            if (!isAlreadyGoingToDebrief)
            {
                // The flag is set before loading, so a repeated call cannot send the score to the
                // debrief screen twice. The second debrief argument is always 0.
                isAlreadyGoingToDebrief = true;
                DebriefScreenLoader.GoToDebriefScreen(amountOfScores, 0);
                gameObject.SetActive(false);
            }
        }

    }
}
