namespace Assets.MeldeBex.GUI.Quest
{
    /// <summary>
    /// Type of currently selected Treasures
    /// </summary>
    enum Treasures
    {
        /// <summary>
        /// Implicit values: FIRST 0, SECOND 1, FINAL 2.
        /// </summary>
        FIRST,
        SECOND,
        FINAL
    }
}
