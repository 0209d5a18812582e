using System;

namespace Assets.MeldeBex.Games.QuestionScreen
{
    /// <summary>
    /// Implemented by classes that react to question results and to the question screen being
    /// hidden.
    /// </summary>
    public interface AnswerListenerInterface
    {
        /// <summary>
        /// Method to inform listeners that the question was answered
        /// </summary>
        /// <param name="wasQuestionAnsweredCorrectly">Whether the question was answered correctly or not</param>
        void QuestionWasAnswered(Boolean wasQuestionAnsweredCorrectly);

        /// <summary>
        /// Method to inform listeners that the screen will be hidden (e.g. next question will be shown or screen is closed by user)
        /// </summary>
        void LeavingQuestionScreen();
    }
}
