/*
 * A Tutorial kind that adds nothing to the inherited step and timestamps.
 */
namespace com.jalvaria.core.entities.tutorial
{
    public class CoinTutorial : Tutorial
    {
    }
}
