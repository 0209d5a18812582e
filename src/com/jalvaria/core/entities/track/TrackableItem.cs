/*
 * An empty AbstractEntity subtype that serves as the base of TrackableAppItem.
 */
using System.Xml.Serialization;

namespace com.jalvaria.core.entities.track
{
    public class TrackableItem : AbstractEntity
    {
    }
}
