using System.Linq;
using com.jalvaria.core.entities.game;
using Assets.MeldeBex.Services;
using UnityEngine;

namespace Assets.MeldeBex.GameSelection
{
    /// <summary>
    /// Sits beside GameContainerMasterUI and orders its tiles' games by priority, A first; games of
    /// equal priority keep their order.
    /// </summary>
    internal class ReorderGameSelectionBasedOnPriorities : MonoBehaviour
    {
        internal void Reorder()
        {
            GameContainerActor[] gameContainerActors = GetComponent<GameContainerMaster>().gameContainerActors;
            GameType[] gameTypes = gameContainerActors.Select(gameContainerActor => gameContainerActor.GetGameType())
                .OrderBy(gameType => PriorityService.GetPriority(gameType)).ToArray();
            for (int gameContainerCounter = 0; gameContainerCounter < gameContainerActors.Length; gameContainerCounter++)
            {
                gameContainerActors[gameContainerCounter].SetGameType(gameTypes[gameContainerCounter]);
            }
        }
    }
}
