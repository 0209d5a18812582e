/*
 * Base for entities identified by a string id.
 */
namespace com.jalvaria.core.entities
{
    public abstract class AbstractEntity
    {
        public string id { get; set; }
    }
}
