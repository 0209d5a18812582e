/*
 * Opens the shop unless a full-screen dialogue is showing, and records whether it was opened from
 * game selection so that ExitShopButton returns there.
 */
using UnityEngine;
using Assets.MeldeBex.MainMenu.Shop;

namespace Assets.MeldeBex.Shop
{
    class GoToShopButton : MonoBehaviour
    {
        //use this to open the shop from every scene
        public void ShopButtonPressed()
        {
            if (CanvasManager.GetIsFullScreenDialogueActive())
            {
                return;
            }

            ExitShopButton.returnBackToGameSelection = transform.name.Equals("GameSelection");
            CanvasManager.ChangeUIPanel(MainMenu.FullScreenPanels.Shop);
            // The game container buttons stay disabled until the shop is exited.
            GameSelection.GameContainerActor.allowedToUseButtons = false;
        }
    }
}
