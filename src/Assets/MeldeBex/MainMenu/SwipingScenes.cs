namespace Assets.MeldeBex.MainMenu
{
    /// <summary>
    /// All available scenes we can swipe
    /// </summary>
    public enum SwipingScenes {
        /// <summary>
        /// Implicit values 0 to 8 in declared order; Lottery is 8.
        /// </summary>
        Portal,
        House,
        FunPark,
        Forest,
        Mountain,
        Lake,
        Street,
        Shop,
        Lottery
    }
}
