/*
 * Data-only record of a player's device, inheriting from TrackableAppItem: screen size in pixels
 * and inches, density and dpi, operating system with system and kernel versions, manufacturer,
 * brand and model, carrier, push identifier and a unique id.
 */
using com.jalvaria.core.entities.track;

namespace com.jalvaria.core.entities.principal.player
{
    /// <summary>
    /// Describes the device of a <see cref="Player"/> in great detail.
    /// </summary>
    public class Device : TrackableAppItem
    {
        public Device()
        {
        }

        public int pxHeight { get; set; }

        public int pxWidth { get; set; }

        public string systemVersion { get; set; }

        /// <summary>
        /// Nullable, so the operating system may stay unset.
        /// </summary>
        public OperatingSystem? operatingSystem { get; set; }

        public string manufacturer { get; set; }

        public string pushId { get; set; }

        public float inches { get; set; }

        public string carrier { get; set; }

        public string kernelVersion { get; set; }

        public string model { get; set; }

        public float densityFactor { get; set; }

        public int dpi { get; set; }

        public string brand { get; set; }

        public string uniqueId { get; set; }
    }
}
