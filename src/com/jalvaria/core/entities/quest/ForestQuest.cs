/*
 * The forest kind of Quest; it adds no members to the inherited state.
 */
namespace com.jalvaria.core.entities.quest
{
    public class ForestQuest : Quest
    {
    }
}
