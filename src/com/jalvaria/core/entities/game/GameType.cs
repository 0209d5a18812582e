namespace com.jalvaria.core.entities.game
{
    /// <summary>
    /// Eight mini game kinds; OneHandedBanditGame is zero, the default value.
    /// </summary>
    public enum GameType { OneHandedBanditGame, BlockGame, FindDifferencesGame, RubberGame, MatchMakingMemoryGame, SlingShotGame, SwapGame, SpotGame }
}
