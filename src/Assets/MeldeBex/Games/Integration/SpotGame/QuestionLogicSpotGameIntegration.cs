/*
 * Fills the inherited question screen for the spot game: it loads the question and four answer
 * texts by id, writes the question into the QuestionText object and hands the answers to the child
 * answer buttons in random order. Each button is renamed to the index of the answer it received,
 * so the name keeps the answer index whatever the button's place on screen.
 */
using Assets.MeldeBex.Games.QuestionScreen;
using Assets.MeldeBex.Utils;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.Games.Integration.SpotGame
{
    class QuestionLogicSpotGameIntegration : QuestionLogic
    {
        private static Logger logger = new Logger(typeof(QuestionLogicSpotGameIntegration));

        void Start()
        {
            soundService = GameObject.Find("SoundHolder").GetComponent<SoundSystem>();

            question = TextUtils.LoadStringFromId("SpotGameIntegrationQuestion");
            answers[0] = TextUtils.LoadStringFromId("SpotGameIntegrationAnswer0");
            answers[1] = TextUtils.LoadStringFromId("SpotGameIntegrationAnswer1");
            answers[2] = TextUtils.LoadStringFromId("SpotGameIntegrationAnswer2");
            answers[3] = TextUtils.LoadStringFromId("SpotGameIntegrationAnswer3");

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
            List<AnswerButtonListener> unassignedButtons = new List<AnswerButtonListener>();

            for (int i = 0; i < answerButtonListeners.Length; i++)
            {
                unassignedButtons.Add(answerButtonListeners[i]);
            }

            // Each pass takes a random button from those still unassigned and removes it, so every
            // button gets exactly one answer; answers must have at least as many entries as there
            // are buttons.
            for (int i = 0; i < answerButtonListeners.Length; i++)
            {
                int randomButtonIndex = global::Utils.MathUtils.RandomInt(0, unassignedButtons.Count - 1);
                AnswerButtonListener button = unassignedButtons[randomButtonIndex];
                button.setButtonListener(this, answers[i], null);
                button.name = i + "";
                unassignedButtons.Remove(button);

            }

        }


    }
}
