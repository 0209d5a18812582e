using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Services;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.item.find;
using Utils;

/// <summary>
/// The easter egg hidden in one swiping scene: its item, the scene, and its place given as screen
/// fractions from 0 to 1. It is kept in JalvariaApplication.currentEasteregg and saved with it.
/// </summary>
public class EasterEgg
{
    public Item item { get; set; }
    public SwipingScenes attachedScene { get; set; }
    public float xPosition { get; set; }
    public float yPosition { get; set; }

    /// <summary>
    /// Picks a random scene and place, and rolls the item by the loot rules of the tier named by
    /// easteregg_variables.quality, read the way LootService stamps loot: C is tier 1, B tier 2,
    /// A tier 3.
    /// </summary>
    public void Initialize()
    {
        JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();

        SwipingScenes[] scenes = (SwipingScenes[])System.Enum.GetValues(typeof(SwipingScenes));
        attachedScene = scenes[MathUtils.RandomInt(0, scenes.Length - 1)];
        xPosition = MathUtils.RandomFloat(0f, 1f);
        yPosition = MathUtils.RandomFloat(0f, 1f);

        int category = 3 - (int)application.easterEggValues.quality;
        item = LootService.CalculateCategoryLoot(application, category, application.lootedTickets.Count);
        item.reason = ItemReason.FOUND;
        item.findReason = FindReason.EASTEREGG;
    }
}
