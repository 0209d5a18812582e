/*
 * Switches the main menu's scrolling manager, canvas components, camera and canvas render settings
 * on or off around games. Both manager objects are found by tag on first use and cached, and
 * OnDestroy drops all three references.
 */
using Assets.MeldeBex.MainMenu;
using UnityEngine;
using UnityEngine.UI;

class MainMenuController : MonoBehaviour
{

    CanvasManager canvasManager;

    public GameObject mainMenuCamera;
    GameObject scrollingManagerGameObject;


    /// <summary>
    /// Relies on scrollingManagerGameObject having been cached by
    /// SetMainMenuComponentsActiveForGames first.
    /// </summary>
    internal ScrollingManager GetScrollingManager()
    {
        return scrollingManagerGameObject.GetComponent<ScrollingManager>();
    }

    internal void SetMainMenuComponentsActiveForGames(bool active)
    {
        if (scrollingManagerGameObject == null)
        {
            scrollingManagerGameObject = GameObject.FindGameObjectWithTag("ScrollingManager");
        }

        // The object is activated before the ScrollingManager call and deactivated after it, so
        // that call always runs on an active object.
        if (active)
        {
            scrollingManagerGameObject.SetActive(true);
        }

        scrollingManagerGameObject.GetComponent<ScrollingManager>().SetScrollingManagerActiveForGames(active);


        if (!active)
        {
            scrollingManagerGameObject.SetActive(false);
        }

        if (canvasManager == null)
        {
            GameObject canvasManagerGameObject = GameObject.FindGameObjectWithTag("CanvasManager");

            if (canvasManagerGameObject != null)
            {
                canvasManager = canvasManagerGameObject.GetComponent<CanvasManager>();
            }
        }

        canvasManager.SetCanvasComponentsActiveForGames(active);
    
        mainMenuCamera.SetActive(active);

        Canvas canvas = canvasManager.GetComponent<Canvas>();
        // While the menu is active, the canvas renders through the menu camera at plane distance
        // 100 with sorting order 5; otherwise it moves to distance 1 and sorting order 100.
        if (active)
        {
            canvas.worldCamera = mainMenuCamera.GetComponent<Camera>();
            canvas.planeDistance = 100;
            canvas.sortingOrder = 5;
        }
        else
        {
            canvas.planeDistance = 1;
            canvas.sortingOrder = 100;
        }
    }

    void OnDestroy()
    {
        canvasManager = null;
        
        mainMenuCamera = null;
        scrollingManagerGameObject = null;
    }
}
