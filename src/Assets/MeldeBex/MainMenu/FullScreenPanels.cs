/*
 * Names the panels that can fill the whole screen, from profile and shop pages to the many
 * dialogues.
 */
namespace Assets.MeldeBex.MainMenu
{
    /// <summary>
    /// All possible FullScreenPanels
    /// </summary>
    public enum FullScreenPanels
    {
        Profile,
        Settings,
        LotteryInfo,
        RegistrationLogin,
        DailyChallenge,
        GameSelection,
        Shop,
        LoadingDialogue,
        RaffleDialogue,
        RetryDialogue,
        UpdateDialogue,
        OpenSessionDialogue,
        /// <summary>
        /// Unknown sits in the middle of the list with value 12, not at the end.
        /// </summary>
        Unknown,
        PasswordRecoveredDialogue,
        WinDialogue,
        QuestCompleteDialogue,
        ThanksDownloadPopupDialogue,
        ShippingConfirmDialogue,
        PortedAccountDialogue,
        TreasureGainedDialogue,
		TicketGiftedDialogue
    }
}
