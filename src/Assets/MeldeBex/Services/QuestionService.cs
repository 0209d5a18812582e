/*
 * Reads the question of the game currently loaded by SubGameLoaderScript. It returns the question
 * caption, the answer captions with the correct one first, and the answer objects in the same
 * order. When no game is loaded, a built-in question with four answers is returned and
 * questionAnswers stays empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.AppEntities;
using Assets.MeldeBex.Games;
using com.jalvaria.core.entities.game;
using UnityEngine;

namespace Assets.MeldeBex.Services
{
    class QuestionService : MonoBehaviour
    {
        public static void GetQuestionAndAnswer(out string questionString, out string[] answersStrings, out List<QuestionAnswer> questionAnswers )
        {
            AppGame appGame = SubGameLoaderScript.GetAppGame();
            questionAnswers = new List<QuestionAnswer>();

            if (appGame != null)
            {
                Game game = appGame.playSpResponse.game;
                GameQuestion question=null;
                // Matches exact runtime types only, so the game must be a SpotGame, BlockGame or
                // RubberGame itself and not a subclass.
                if (game.GetType().Equals(typeof(SpotGame)))
                {
                    SpotGame spotGame = (SpotGame)game;
                    question = spotGame.question;
                    questionAnswers = spotGame.question.possibleAnswers;
                }

                if (game.GetType().Equals(typeof(BlockGame)))
                {
                    BlockGame blockGame = (BlockGame)game;
                    question = blockGame.question;
                    questionAnswers = blockGame.question.possibleAnswers;
                }

                if (game.GetType().Equals(typeof(RubberGame)))
                {
                    RubberGame rubberGame = (RubberGame)game;
                    question = rubberGame.question;
                    questionAnswers = rubberGame.question.possibleAnswers;
                }

                if (question == null)
                {
                    Debug.Log("Asked question with wrong game type");
                }

                questionString = question.caption;
                answersStrings = new string[4];
                // Slot 0 is kept for the correct caption and the wrong ones fill from slot 1, so
                // answers [wrong X, correct Y, wrong Z] give ["Y", "X", "Z", null]. OrderBy below
                // is stable, so the wrong answer objects keep this same order.
                int i = 1;
                foreach (QuestionAnswer questionAnswer in question.possibleAnswers)
                {
                    if (questionAnswer.correct)
                    {
                        answersStrings[0] = questionAnswer.caption;
                    }
                    else
                    {
                        answersStrings[i] = questionAnswer.caption;
                        ++i;
                    }
                }
                // The answer objects follow the captions: the correct one first.
                questionAnswers = question.possibleAnswers.OrderBy(questionAnswer => !questionAnswer.correct).ToList();

            }
            else
            {
                questionString = "How many noses does human have?";
                answersStrings = new string[] { "1", "2", "3", "4" };
            }
        }
    }
}
