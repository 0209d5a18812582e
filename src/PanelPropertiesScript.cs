/*
 * Inspector-set flags and panel identity describing one UI panel.
 */
using UnityEngine;
using Assets.MeldeBex.MainMenu;

public class PanelPropertiesScript : MonoBehaviour {

    public bool isFullScreen;
    public bool dontHideStandardUI;

    public FullScreenPanels panelName;

}
