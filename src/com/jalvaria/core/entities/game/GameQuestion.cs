/*
 * A question with its caption and offered answers, each flagged correct or not.
 */
using System.Collections.Generic;

namespace com.jalvaria.core.entities.game
{
    public class GameQuestion : AbstractEntity
    {
        public string caption { get; set; }
        public List<QuestionAnswer> possibleAnswers { get; set; }
    }
}
