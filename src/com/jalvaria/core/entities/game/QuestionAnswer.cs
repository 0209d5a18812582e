/*
 * One offered answer: its caption and whether it is correct.
 */
namespace com.jalvaria.core.entities.game
{
    public class QuestionAnswer : AbstractEntity
    {
        public string caption { get; set; }
        public bool correct { get; set; }
    }
}
