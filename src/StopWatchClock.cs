using System.Diagnostics;

/// <summary>
/// Measures load times: Start begins a measurement, the first Stop after it logs the elapsed time.
/// Further Stops (called every frame by many scripts) do nothing until the next Start.
/// </summary>
public static class StopWatchClock
{
    private static Logger logger = new Logger(typeof(StopWatchClock));

    private static Stopwatch stopwatch;

    public static void Start()
    {
        stopwatch = Stopwatch.StartNew();
    }

    public static void Stop()
    {
        Stop("stopwatch");
    }

    public static void Stop(string label)
    {
        if (stopwatch == null)
        {
            return;
        }
        stopwatch.Stop();
        logger.Info(label + ": " + stopwatch.ElapsedMilliseconds + " ms");
        stopwatch = null;
    }
}
