/*
 * Item types: one boost per game plus Diamond and Ticket, valued 0 to 8 in order.
 */
namespace Assets.MeldeBex.MainMenu.Items
{
    /// <summary>
    /// All existing item types
    /// </summary>
    public enum Items
    {
        MatchMakingMemoryGameBoost,
        OneHandedBanditGameBoost,
        RubberGameBoost,
        SlingShotGameBoost,
        SwapGameBoost,
        FindDifferencesGameBoost,
        Diamond,
        Ticket,
        /// <summary>
        /// BlockGameBoost comes after Ticket, so its value is 8.
        /// </summary>
        BlockGameBoost
    }
}
