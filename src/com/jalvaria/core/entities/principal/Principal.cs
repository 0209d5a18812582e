/*
 * Abstract base entity for principals; subclasses such as Player are what get instantiated.
 */
namespace com.jalvaria.core.entities.principal
{
    public abstract class Principal : com.jalvaria.core.entities.AbstractEntity
    {
        protected Principal()
        {
        }
    }
}
