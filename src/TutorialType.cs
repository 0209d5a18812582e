/// <summary>
/// All tutorial steps
/// </summary>
public enum TutorialType
{
    NavigationTutorial,
    CoinTutorial,
    Quest1Tutorial,
    Debrief1Tutorial,
    Quest2Tutorial,
    Debrief2Tutorial,
    LotteryTutorial,
    ShopTutorial1,
    ShopTutorial2,
    ShopTutorial3,
    /// <summary>
    /// Finished is 10; EmergencyTutorial and None come after it, at 11 and 12.
    /// </summary>
    Finished,
    EmergencyTutorial,
    None
}
