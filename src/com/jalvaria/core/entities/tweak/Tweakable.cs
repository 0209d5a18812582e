/*
 * Holds a name, a value and a clazz, all kept as strings without conversion; unlike the entities,
 * it does not extend AbstractEntity.
 */
using System.Xml.Serialization;

namespace com.jalvaria.core.entities.tweak
{
    public class Tweakable
    {
        public string name { get; set; }
        public string value { get; set; }
        public string clazz { get; set; }
    }
}
