using System.Diagnostics;

/// <summary>
/// Measures how long the brand (the ad) was shown, from loading the game on, and how long the game
/// was played. The first StopGameDuration ends both; Stops without a running measurement do nothing.
/// </summary>
public static class MeasureGameAndBrandDuration
{
    private static Logger logger = new Logger(typeof(MeasureGameAndBrandDuration));

    private static Stopwatch brandDuration;
    private static Stopwatch gameDuration;

    public static void StartBrandDuration()
    {
        brandDuration = Stopwatch.StartNew();
    }

    public static void StartGameDuration()
    {
        gameDuration = Stopwatch.StartNew();
    }

    public static void StopGameDuration()
    {
        if (gameDuration != null && gameDuration.IsRunning)
        {
            gameDuration.Stop();
            logger.Info("game duration: " + gameDuration.ElapsedMilliseconds + " ms");
        }
        if (brandDuration != null && brandDuration.IsRunning)
        {
            brandDuration.Stop();
            logger.Info("brand duration: " + brandDuration.ElapsedMilliseconds + " ms");
        }
    }
}
