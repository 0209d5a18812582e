/*
 * Button handler that plays the shared "button" sound and opens the full-screen dialogue chosen in
 * fullScreenPanelToShow, or closes the open one, both through the static
 * DisplayFullscreenDialogues tracker.
 */
using com.jalvaria.core.entities.item;
using UnityEngine;

namespace Assets.MeldeBex.GUI.UIElements.PasswordRecoveredDialogue
{
    class FullScreenDialogueHelper : MonoBehaviour
    {
        public Assets.MeldeBex.MainMenu.FullScreenPanels fullScreenPanelToShow;
        
        /// <summary>
        /// Closing plays no sound and does nothing when no dialogue is recorded as open.
        /// </summary>
        public void HideFullScreenDialogue()
        {
            DisplayFullscreenDialogues.HideFullScreenDialogue();
        }

        public void ShowFullScreenDialogue()
        {
            GameObject canvasManager = GameObject.FindGameObjectWithTag("CanvasManager");

            canvasManager.GetComponent<SoundSystem>().PlaySoundEffect("button");

            DisplayFullscreenDialogues.ShowFullScreenDialogue(fullScreenPanelToShow);
        }
    }
}
