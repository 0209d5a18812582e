/*
 * Four on/off flags for sounds, music, notifications and newsletters, sent whole inside
 * SettingsUpdateAction.
 */
namespace com.jalvaria.core.dto.app
{
    public class AppSettings
    {
        public bool sounds { get; set; }
        public bool music { get; set; }
        public bool notifications { get; set; }
        public bool newsletters { get; set; }
    }
}
