namespace Assets.MeldeBex.Games.SlingShotGame
{
    /// <summary>
    /// 3 possible spawning points
    /// </summary>
    enum PositionsY
    {
        /// <summary>
        /// Numbers are not spatial order: BOTTOM is 1, MIDDLE is 2.
        /// </summary>
        TOP,
        BOTTOM,
        MIDDLE
    }
}
