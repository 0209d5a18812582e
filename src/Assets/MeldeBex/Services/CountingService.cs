/*
 * Keeps one shared stopwatch. StartCounting replaces it with a freshly started one, and GetMillis
 * reads its elapsed milliseconds, or 0 before any start.
 */
using System.Diagnostics;

namespace Assets.MeldeBex.Services
{
    class CountingService
    {
        private static Stopwatch stopwatch;

        public static void StartCounting()
        {
            stopwatch = new Stopwatch();
            stopwatch.Start();
        }

        public static long GetMillis()
        {
            if(stopwatch != null)
                return stopwatch.ElapsedMilliseconds;

            return 0;
        }
    }
}
