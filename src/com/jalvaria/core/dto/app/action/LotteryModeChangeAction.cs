/*
 * Sends a single manual flag for the lottery mode.
 */
namespace com.jalvaria.core.dto.app.action
{
    public class LotteryModeChangeAction : AbstractAppAction
    {
        public bool manual { get; set; }
    }
}
