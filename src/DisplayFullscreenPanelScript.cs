/*
 * On mouse release over this object's collider, opens the panel named by panelName through
 * CanvasManager, but only while no full-screen panel is current.
 */
using UnityEngine;
using Assets.MeldeBex.MainMenu;

public class DisplayFullscreenPanelScript : MonoBehaviour {

    public FullScreenPanels panelName;

    void OnMouseUp() {
        changeUIPanel();
    }

    public void changeUIPanel() {
        if (!CanvasManager.isCurrentPanelFullscreen) { 
		    CanvasManager canvasManager = GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>();
		    canvasManager.changeUIPanel(panelName);
        }
    }
}
