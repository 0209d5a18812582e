/*
 * On Awake, adds every panel assigned in the inspector, in array order, to the fullScreenPanels
 * collection of the CanvasManager found by tag.
 */
using UnityEngine;

public class RegisterFullscreenDialoguesScript : MonoBehaviour {

    // Associate Fullscreen panels to Fullscreenpanels on Runtime

    public GameObject[] fullScreenPanels;

    void Awake()
    {
        CanvasManager canvasManager = GameObject.FindWithTag("CanvasManager").GetComponent<CanvasManager>();

        foreach (GameObject fullScreenPanel in fullScreenPanels)
        {
            canvasManager.fullScreenPanels.Add(fullScreenPanel);
        }
    }

}
