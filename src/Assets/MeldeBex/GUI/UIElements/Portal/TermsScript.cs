/*
 * Opens and closes the Terms popup of the Portal scene as a fullscreen panel. ShowTerms, which
 * ClickButton also reaches, plays the button sound, activates the popup, records it as the current
 * fullscreen panel and hard-locks scrolling. DismissTerms plays the sound, unlocks scrolling and
 * leaves restoring the UI to CanvasManager.ReturnToStandardUI.
 */
using UnityEngine;
using Assets.MeldeBex.MainMenu;

namespace Assets.MeldeBex.GUI.UIElements.Portal
{
    class TermsScript : GeneralScripts.AbstractJalvariaButton
        {

            #region AbstractJalvariaButton

            /// <summary>
            /// Called by the AbstractJalvariaButton base on click, and routes to ShowTerms.
            /// </summary>
            protected override void ClickButton()
            {
                ShowTerms();
            }

            #endregion

            public void ShowTerms()
            {
                GameObject scrollingMgr = GameObject.FindGameObjectWithTag("ScrollingManager");
                ScrollingManager scroller = scrollingMgr.GetComponent<ScrollingManager>();

                // If a fullscreen panel is already open, the whole call is skipped, including the
                // sound.
                if (!CanvasManager.isCurrentPanelFullscreen)
                {
                    GameObject canvasMgr = GameObject.FindGameObjectWithTag("CanvasManager");
                    canvasMgr.GetComponent<SoundSystem>().PlaySoundEffect("button");
                    SwipingSceneManager sceMgr = null;
                    scroller.swipingSceneManagers.TryGetValue(SwipingScenes.Portal, out sceMgr);
                    GameObject fullScreenImage = null;
                    sceMgr.scenePopups.TryGetValue(ScenePopups.Terms, out fullScreenImage);
                    fullScreenImage.SetActive(true);
                    // Sets the static flag and the canvasManager's activeUIPanel, so other
                    // handlers that check isCurrentPanelFullscreen return early until the popup is
                    // dismissed.
                    CanvasManager.isCurrentPanelFullscreen = true;
                    scroller.canvasManager.activeUIPanel = fullScreenImage;
                    scroller.HardLockScrolling();
                }
            }

            public void DismissTerms()
            {
                GameObject canvasMgr = GameObject.FindGameObjectWithTag("CanvasManager");
                canvasMgr.GetComponent<SoundSystem>().PlaySoundEffect("button");

                GameObject scrollingMgr = GameObject.FindGameObjectWithTag("ScrollingManager");
                ScrollingManager scroller = scrollingMgr.GetComponent<ScrollingManager>();
                // Scrolling is unlocked before ReturnToStandardUI here. FAQScript makes the same
                // two calls in the opposite order.
                scroller.HardUnlockScrolling();
                CanvasManager.ReturnToStandardUI();
            }


        }
}
