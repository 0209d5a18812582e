/*
 * Sends a full AppSettings object, so all four flags travel together.
 */
using com.jalvaria.core.dto.app;

namespace com.jalvaria.core.dto.app.action
{
    public class SettingsUpdateAction : AbstractAppAction
    {
        public AppSettings appSettings { get; set; }
    }
}
