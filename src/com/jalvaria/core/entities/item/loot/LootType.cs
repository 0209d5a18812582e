namespace com.jalvaria.core.entities.item.loot
{
    /// <summary>
    /// Three loot kinds A, B and C; A is zero, the default.
    /// </summary>
    public enum LootType {A,B,C}
    
}
