namespace com.jalvaria.core.entities.quest
{
    /// <summary>
    /// Five quest locations; LakeQuest is zero, so it is the default.
    /// </summary>
    public enum QuestType { LakeQuest, MountainQuest, FunparkQuest,StreetQuest,ForestQuest }
}
