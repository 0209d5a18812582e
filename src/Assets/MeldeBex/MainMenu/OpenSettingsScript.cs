/*
 * Settings button handler: unless a full-screen dialogue is open, it plays the button sound and
 * asks the CanvasManager to switch to the Settings panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.MeldeBex.MainMenu.WinDialogue;
using Assets.MeldeBex.MainMenu;
namespace Assets.MeldeBex.MainMenu
{
    class OpenSettingsScript : MonoBehaviour
    {
        public void OpenSettings()
        {
            // Clicks during a full-screen dialogue do nothing, not even the sound.
            if (!CanvasManager.GetIsFullScreenDialogueActive())
            {
                GameObject canvasManager = GameObject.FindGameObjectWithTag("CanvasManager");
            
                canvasManager.GetComponent<SoundSystem>().PlaySoundEffect("button");

                CanvasManager canvasManagerScript = canvasManager.GetComponent<CanvasManager>();

                canvasManagerScript.changeUIPanel(FullScreenPanels.Settings);
            }
        }
    }
}
