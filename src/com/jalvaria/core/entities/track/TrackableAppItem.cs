/*
 * A TrackableItem subtype with no members of its own; TrackedLogin extends it.
 */
using com.jalvaria.core.entities;
using System.Xml.Serialization;

namespace com.jalvaria.core.entities.track
{
    public class TrackableAppItem : TrackableItem
    {

    }
}
