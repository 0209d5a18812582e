using System;

namespace Utils
{
    /// <summary>
    /// Random numbers and small maths helpers.
    /// </summary>
    public static class MathUtils
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// A random int from min to maxInclusive, both included.
        /// </summary>
        public static int RandomInt(int min, int maxInclusive)
        {
            return random.Next(min, maxInclusive + 1);
        }

        public static float RandomFloat(float min, float max)
        {
            return (float)RandomDouble(min, max);
        }

        public static double RandomDouble(double min, double max)
        {
            return min + random.NextDouble() * (max - min);
        }

        public static bool RandomBool()
        {
            return random.Next(2) == 0;
        }

        /// <summary>
        /// The fractional part: x - floor(x), e.g. 2.75 gives 0.75 and -0.25 gives 0.75.
        /// </summary>
        public static float Fraction(float x)
        {
            return x - (float)Math.Floor(x);
        }
    }
}
