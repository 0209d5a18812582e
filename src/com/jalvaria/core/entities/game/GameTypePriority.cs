namespace com.jalvaria.core.entities.game
{
    /// <summary>
    /// Three priority levels A, B and C, numbered zero to two.
    /// </summary>
    public enum GameTypePriority { A, B, C }
}
