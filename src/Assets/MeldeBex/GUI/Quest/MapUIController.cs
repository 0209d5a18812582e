/*
 * Shows and hides the map popup of one swiping scene. Both methods find the ScrollingManager by
 * tag, look up the SwipingSceneManager registered for swipingScene, and toggle the GameObject
 * stored under ScenePopups.MapPopup in that manager's scenePopups.
 */
using UnityEngine;

using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Services;

namespace Assets.MeldeBex.GUI.Quest {
	class MapUIController : MonoBehaviour {

        /// <summary>
        /// Selects which scene's popups this controller acts on, so it must match a key in the
        /// scroller's swipingSceneManagers.
        /// </summary>
        public SwipingScenes swipingScene;

        public void ShowMapRelatedUI()
        {
            GameObject scrollingMgr = GameObject.FindGameObjectWithTag("ScrollingManager");
            ScrollingManager scroller = scrollingMgr.GetComponent<ScrollingManager>();
            // The popup is not shown while a fullscreen panel is open, so the map never appears on
            // top of one. Dismissing below has no such check.
            if (!CanvasManager.isCurrentPanelFullscreen)
            {
                SwipingSceneManager sceMgr = null;
                scroller.swipingSceneManagers.TryGetValue(swipingScene, out sceMgr);
                GameObject mapPopup = null;
                sceMgr.scenePopups.TryGetValue(ScenePopups.MapPopup, out mapPopup);
                if(mapPopup != null)
                {
                    mapPopup.SetActive(true);
                }

            }
        }

		public void DismissMapRelatedUI () 
        {
            GameObject scrollingMgr = GameObject.FindGameObjectWithTag("ScrollingManager");
            ScrollingManager scroller = scrollingMgr.GetComponent<ScrollingManager>();
            SwipingSceneManager sceMgr = null;
            scroller.swipingSceneManagers.TryGetValue(swipingScene, out sceMgr);
            GameObject mapPopup = null;
            sceMgr.scenePopups.TryGetValue(ScenePopups.MapPopup, out mapPopup);
            // Only an active popup is deactivated, so a second dismiss does nothing.
            if (mapPopup != null && mapPopup.activeInHierarchy)
            {
                mapPopup.SetActive(false);
            }
        
		}
	}
}
