using System;

namespace com.jalvaria.core.entities.principal.player
{
    public class DeviceSettings : com.jalvaria.core.entities.AbstractEntity
    {
        public DeviceSettings()
        {
        }

        public bool music { get; set; }

        public bool sounds { get; set; }

        /// <summary>
        /// Null until set, while the bool settings default to false, e.g. music off.
        /// </summary>
        public DateTime? updatedOn { get; set; }

        /// <summary>
        /// Indicates whether the user wants to be informed about news.
        /// </summary>
        public bool notifications { get; set; }
    }
}
