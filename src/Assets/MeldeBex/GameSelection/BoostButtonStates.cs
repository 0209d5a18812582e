namespace Assets.MeldeBex.GameSelection
{
    /// <summary>
    /// All possible states of the boost button
    /// </summary>
    enum BoostButtonStates
    {
        /// <summary>
        /// Implicit 0 to 4; not-enough-coins is 0 and so the default.
        /// </summary>
        BoostButtonNotEnoughCoins,
        BoostButtonEnoughCoins, 
        BoostButtonOwnBoost,
        BoostButtonBoostActivated,
        BoostButtonNoBoostForThisGameType
    }
}
