/*
 * Swaps in a panel-specific sprite from Resources each time the object is enabled and drops it
 * again on disable, so the dialogue artwork is only held while shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.MainMenu.FullScreenDialogues
{
    class FullScreenDialogueImageLoader : MonoBehaviour
    {
        public Image image;

        public FullScreenPanels fullScreenPanel;

        void OnEnable()
        {
            string imageName=string.Empty;
            // Panels not listed here keep an empty image name, and PasswordRecoveredDialogue
            // reuses the raffle image.
            switch (fullScreenPanel)
            {   
                case FullScreenPanels.RetryDialogue:
                    imageName="image_retry";
                    break;
                case FullScreenPanels.RaffleDialogue:
                    imageName="image_raffle";
                    break;
                case FullScreenPanels.UpdateDialogue:
                    imageName="image_update";
                    break;
                case FullScreenPanels.OpenSessionDialogue:
                    imageName="image_opensession";
                    break;
                case FullScreenPanels.PasswordRecoveredDialogue:
                    imageName="image_raffle";
                    break;
            }
            image.overrideSprite = Resources.Load<Sprite>(imageName);
        }

        void OnDisable()
        {
            // Clearing overrideSprite makes the Image fall back to its own sprite and releases the
            // loaded one, so UnloadUnusedAssets can free it.
            image.overrideSprite = null;
            Resources.UnloadUnusedAssets();
        }
    }
}
