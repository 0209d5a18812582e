/*
 * Handles the left standard-UI button, which acts either as a back button or as the entry to game
 * selection, depending on its current sprite and the active swiping scene. Clicks are ignored
 * while a full-screen dialogue is open. The back path plays the button sound, returns to the
 * standard UI and unlocks scrolling; every other case clears
 * GameContainerActor.allowedToUseButtons, opens the GameSelection panel and hides the standard UI
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.MeldeBex.MainMenu.WinDialogue;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.GameSelection;
namespace Assets.MeldeBex.MainMenu
{
    class LeftButtonActor : MonoBehaviour 
    {

        public void LeftButtonClicked()
        {
            if (!CanvasManager.GetIsFullScreenDialogueActive())
            {
                GameObject standardGui = GameObject.FindGameObjectWithTag("StandardUI");
                StandardUIManager uiManager = standardGui.GetComponent<StandardUIManager>();
                GameObject leftButton = uiManager.leftButton;
                Image leftImage = leftButton.GetComponent<Image>();
                // The sprite name decides the mode; a back sprite on a scene other than Lottery or
                // the enum's default value still falls through to game selection.
                if (leftImage.sprite.name.Equals("button_left_back"))
                {
                    SwipingScenes scene = uiManager.GetActiveScene();
                    if (scene == SwipingScenes.Lottery || scene == default(SwipingScenes))
                    {
                        GameObject canvasManager = GameObject.FindGameObjectWithTag("CanvasManager");

                        canvasManager.GetComponent<SoundSystem>().PlaySoundEffect("button");

                        GameObject scrollingManagerObject = GameObject.FindGameObjectWithTag("ScrollingManager");

                        ScrollingManager scrollingManager = scrollingManagerObject.GetComponent<ScrollingManager>();

                        CanvasManager.ReturnToStandardUI();

                        scrollingManager.HardUnlockScrolling();
                        return;
                    }
                }
                GameContainerActor.allowedToUseButtons = false;
                GameObject canvasManagerObject = GameObject.FindGameObjectWithTag("CanvasManager");

                CanvasManager canvasManagerScript = canvasManagerObject.GetComponent<CanvasManager>();

                canvasManagerObject.GetComponent<SoundSystem>().PlaySoundEffect("button");

                canvasManagerScript.changeUIPanel(FullScreenPanels.GameSelection);

                canvasManagerScript.standardUIPanel.SetActive(false);
            }
        }
    }
}
