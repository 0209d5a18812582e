namespace com.jalvaria.core.entities.item.find
{
    /// <summary>
    /// Ways an item is found: three quest treasures or an easter egg.
    /// </summary>
    public enum FindReason {QUEST_TREASURE_2,QUEST_TREASURE_1,QUEST_TREASURE_FINAL,EASTEREGG}
    
}
