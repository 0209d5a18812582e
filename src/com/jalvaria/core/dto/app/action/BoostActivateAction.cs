/*
 * Activates the boost named by boostAuid, together with a gameAmount count.
 */
namespace com.jalvaria.core.dto.app.action
{
    public class BoostActivateAction : AbstractAppAction
    {
        public string boostAuid { get; set; }
        public int gameAmount { get; set; }
    }
}
