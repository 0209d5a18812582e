/*
 * Does for the Portal scene's FAQ popup what the Terms button does for its popup. ShowFAQ, which
 * ClickButton also reaches, activates the popup only when no fullscreen panel is open, flags it as
 * fullscreen on CanvasManager and hard-locks scrolling. DismissFAQ plays the button sound, returns
 * to the standard UI and unlocks scrolling.
 */
using UnityEngine;
using Assets.MeldeBex.GeneralScripts;

namespace Assets.MeldeBex.MainMenu 
{
    class FAQScript : AbstractJalvariaButton
        {

        #region AbstractJalvariaButton

        protected override void ClickButton()
        {
            ShowFAQ();
        }

        #endregion

        public void ShowFAQ()
        {
            GameObject scrollingMgr = GameObject.FindGameObjectWithTag("ScrollingManager");
            ScrollingManager scroller = scrollingMgr.GetComponent<ScrollingManager>();

            // A press while any fullscreen panel is shown does nothing, so the popup is not opened
            // twice.
            if (!CanvasManager.isCurrentPanelFullscreen)
            {
                GameObject canvasMgr = GameObject.FindGameObjectWithTag("CanvasManager");
                canvasMgr.GetComponent<SoundSystem>().PlaySoundEffect("button");
                SwipingSceneManager sceMgr = null;
                scroller.swipingSceneManagers.TryGetValue(SwipingScenes.Portal, out sceMgr);
                GameObject fullScreenImage = null;
                sceMgr.scenePopups.TryGetValue(ScenePopups.FAQ, out fullScreenImage);
                fullScreenImage.SetActive(true);
                // The flag and activeUIPanel together mark the FAQ popup as the open fullscreen
                // panel, which makes other panel-opening handlers return early.
                CanvasManager.isCurrentPanelFullscreen = true;
                scroller.canvasManager.activeUIPanel = fullScreenImage;
                scroller.HardLockScrolling();
            }

        }

        public void DismissFAQ()
        {
            GameObject canvasMgr = GameObject.FindGameObjectWithTag("CanvasManager");
            canvasMgr.GetComponent<SoundSystem>().PlaySoundEffect("button");

            GameObject scrollingMgr = GameObject.FindGameObjectWithTag("ScrollingManager");
            ScrollingManager scroller = scrollingMgr.GetComponent<ScrollingManager>();

            // The standard UI is restored first, and scrolling is unlocked afterwards.
            CanvasManager.ReturnToStandardUI();
            scroller.HardUnlockScrolling();
        }


    }
}
