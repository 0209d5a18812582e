/*
 * Default boost duration and a double multiplier, both publicly writable.
 */
namespace Assets.AppEntities
{
    class BoostValues
    {
        public int boostDuration = 10;
        public double diamondRedMultiplier = 2.0;
    }
}
