/*
 * Ties a boost, by boostAuid, to a game result id; EvaluateGameAction lists these.
 */
namespace com.jalvaria.core.dto.app.action
{
    public class BoostSpentAction : AbstractAppAction
    {
        public string boostAuid { get; set; }
        public string gameResultId { get; set; }
    }
}
