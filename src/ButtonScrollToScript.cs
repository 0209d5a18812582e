/*
 * Button handler that asks the CanvasManager, found by tag on each click, to scroll to the scene
 * set in the inspector.
 */
using Assets.MeldeBex.MainMenu;
using UnityEngine;

public class ButtonScrollToScript : MonoBehaviour {

    public SwipingScenes scene;
    public void scrollToscene()
    {
        GameObject canvasManager = GameObject.FindGameObjectWithTag("CanvasManager");
        CanvasManager canvasManagerScript = canvasManager.GetComponent<CanvasManager>();

        canvasManagerScript.ScrollToScene(scene);
    }


}
