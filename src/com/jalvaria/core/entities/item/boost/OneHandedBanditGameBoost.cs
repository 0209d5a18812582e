/*
 * A Boost with no data of its own beyond the base.
 */
namespace com.jalvaria.core.entities.item.boost
{
    public class OneHandedBanditGameBoost : Boost
    {
    }
}
