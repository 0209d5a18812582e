/*
 * Fills the game-selection tiles in Awake by casting each tile index to a GameType, so tile 0 gets
 * enum value 0, tile 1 value 1, and so on. ReorderGameSelectionBasedOnPriorities then reorders
 * them. The base Awake calls Initialize afterwards, re-applying each tile's type.
 */
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.item.boost;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Utils;
using Assets.MeldeBex.Application;

namespace Assets.MeldeBex.GameSelection
{
    internal class GameContainerMasterUI : GameContainerMaster
    {
        protected override void AnotherAwake()
        {
            for (int gameContainerCounter = 0; gameContainerCounter < gameContainerActors.Length; gameContainerCounter++)
            {
                gameContainerActors[gameContainerCounter].SetGameType((GameType)gameContainerCounter);
            }
            GetComponent<ReorderGameSelectionBasedOnPriorities>().Reorder();
        }
    }
}
