namespace Assets.MeldeBex.MainMenu
{
    /// <summary>
    /// All possible ScenePopups
    /// </summary>
    public enum ScenePopups
    {
        /// <summary>
        /// LotteryInfo is 2 here and in FullScreenPanels, but the types differ.
        /// </summary>
        FAQ,
        Terms,
        LotteryInfo,
        MapPopup
    }
}
