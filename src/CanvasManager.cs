/*
 * Controls the main canvas, found by other classes through the "CanvasManager" tag. It tracks
 * activeUIPanel, switches panels with a CanvasGroup fade-in, and hard-locks scrolling for
 * full-screen panels. Each frame it soft-locks scrolling while a touch starts over UI. The back
 * key leaves the shop (refreshing boosts, removing tutorial objects and optionally reopening game
 * selection), otherwise returns to the standard UI, or quits on Android when no panel is tracked.
 * Full-screen panels are looked up by the panelName of their PanelPropertiesScript.
 */
using Assets.MeldeBex.GameSelection;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.MainMenu.Shop;
using Assets.MeldeBex.Request;
using com.jalvaria.core.entities.principal.player;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CanvasManager : MonoBehaviour, Assets.MeldeBex.Utils.IDeviceOrientationChangeInterface
{
    private static Logger logger = new Logger(typeof(CanvasManager));
    private const string GAME_SELECTION = "GameSelection";
    private const string REGISTRATION_POPUP = "RegistrationPopup";
    private const string SHOP = "Shop";
    private const string WIN_DIALOGUE = "WinDialogue";

    /// <summary>
    /// When true, a press that starts over UI still unlocks scrolling.
    /// </summary>
    public static bool EnableScrollingWhenUIisTouched = false;

    private const float FADEDURATION = 0.2f;

    public GameObject activeUIPanel;
    public GameObject standardUIPanel;

    //On this list we have to arrange all ui elements (Buttons, Slides and Text) that we want to change between full screen.
    public List<GameObject> fullScreenPanels = new List<GameObject>();

    /// <summary>
    /// Set by changeUIPanel from the new panel's isFullScreen flag; DisplayFullscreenPanelScript
    /// ignores clicks while it is true.
    /// </summary>
    public static bool isCurrentPanelFullscreen;
    public ScrollingManager scrollingManager;

    /// <summary>
    /// Runs after a fade-out ends at alpha 0, or early from fadeInGui when a fade-in interrupts the
    /// fade-out. fadeOutGui invokes it without a null check, so it must be set before fading out.
    /// </summary>
    public Action afterFadeAction;
    public bool fadeOutRunning = false;
    public bool fadeInRunning = false;

    void Start ()
    {
        // Lets touches be tracked as mouse input, so the same handling works on PC
        Input.simulateMouseWithTouches = true;
        scrollingManager = GameObject.FindGameObjectWithTag ("ScrollingManager").GetComponent<ScrollingManager> ();
    }

    public void OrientationChangedTo (DeviceOrientation orientation) {
        Debug.Log("Orientation Change catched in Canvas Manager. Orientation: " + orientation.ToString());
    }

    /// <summary>
    /// While no panel has been tracked yet, the standard panel is toggled instead.
    /// </summary>
    internal void SetCanvasComponentsActiveForGames(bool active)
    {
        if (activeUIPanel != null) // Not on the first call
        {
            activeUIPanel.SetActive(active);
        }
        else // On the first call
        {
            standardUIPanel.SetActive(active);
        }
    }

    /// <summary>
    /// A press over UI soft-locks scrolling, a press elsewhere unlocks it, and releasing over UI
    /// unlocks it. Escape, which Unity also reports for the Android back key, is checked only on
    /// frames without a mouse press or release.
    /// </summary>
    void Update ()
    {
        //Check for clicking on GUI Elements
        if (Input.GetMouseButtonDown (0)) {
            if (EventSystem.current.IsPointerOverGameObject ()
                && !EnableScrollingWhenUIisTouched) {
                UILockScrolling ();
            }
            else {
                UIUnlockScrolling ();
            }
        } 
		else if (Input.GetMouseButtonUp (0)) {
            if (EventSystem.current.IsPointerOverGameObject ()) {
                UIUnlockScrolling ();
            }
        } 
		else if (Input.GetKeyUp (KeyCode.Escape)) {
            BackButtonPressed ();
        }
    }

    /// <summary>
    /// Back presses are ignored while a Debrief or ImageSelection object exists.
    /// </summary>
    public void BackButtonPressed()
    {
        if (GameObject.Find("Debrief") != null) {
            return;
        }
        if (GameObject.Find("ImageSelection") != null) {
            return;
        }
        GameContainerActor.allowedToUseButtons = true;
        if (activeUIPanel != null)
        {
            PanelPropertiesScript panelProperties = activeUIPanel.GetComponent<PanelPropertiesScript>();
            // Leaving the shop refreshes boosts on every swiping scene and destroys the parent of
            // each object tagged Tutorial.
            if (panelProperties != null && panelProperties.panelName == FullScreenPanels.Shop)
            {
                foreach (SwipingSceneManager swipingSceneManager in scrollingManager.swipingSceneManagers.Values)
                {
                    swipingSceneManager.UpdateBoosts();
                }
                GameObject [] mapTutorial = GameObject.FindGameObjectsWithTag("Tutorial");
                if (mapTutorial != null)
                {
                    foreach (GameObject go in mapTutorial)
                    {
                        Destroy(go.transform.parent.gameObject);
                    }
                }
                // The flag is set by GameContainerActor.ShopButtonPressed for the UI tile and
                // cleared here, so only one exit returns to game selection.
                if (ExitShopButton.returnBackToGameSelection)
                {
                    ExitShopButton.returnBackToGameSelection = false;
                    ReturnToStandardUI();
                    ChangeUIPanel(FullScreenPanels.GameSelection);
                }
                else
                {
                    ReturnToStandardUI();
                }
            }
            else
            {
                ReturnToStandardUI();
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // With no tracked panel on Android, the closed request is fired before the app quits.
            GameObject.FindWithTag("ImmortalMonobehaviour").gameObject.GetComponent<ImmortalMonoBehaviour>().FireClosedRequest();
            Application.Quit();
        }

        // Cleared on every path that gets past the two early returns.
        activeUIPanel = null;
    }

    /// <summary>
    /// Overlapping fade-outs are refused. The tween runs the CanvasGroup alpha to 0 over 0.2 s and
    /// invokes afterFadeAction only if alpha is still 0 when it completes, which a fade-in started
    /// in the meantime prevents.
    /// </summary>
    public void fadeOutGui()
    {
        if (fadeOutRunning)
        {
            return;
        }
        fadeOutRunning = true;

        LeanTween.value(this.gameObject, this.GetComponent<CanvasGroup>().alpha, 0, FADEDURATION).
        setOnUpdate((float val) => {
            this.GetComponent<CanvasGroup>().alpha = val;
        }).setOnComplete(() => {
            if (GetComponent<CanvasGroup>().alpha == 0) {
                afterFadeAction();
            }
            fadeOutRunning = false;
        });
    }

    public void fadeInGui()
    {
        if (fadeInRunning)
        {
            return;
        }
        // An interrupted fade-out would not reach alpha 0, so its pending action runs now instead.
        if (fadeOutRunning && afterFadeAction != null)
        {
            afterFadeAction();
        }
        fadeInRunning = true;

        LeanTween.value(this.gameObject, this.GetComponent<CanvasGroup>().alpha, 1, FADEDURATION).
        setOnUpdate((float val) => {
            this.GetComponent<CanvasGroup>().alpha =val;
        })
        .setOnComplete(() => {
            fadeInRunning = false;
        });
    }

    /// <summary>
    /// Static entry point that finds the instance through its tag.
    /// </summary>
    public static void ChangeUIPanel(FullScreenPanels panel)
    {
        GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>().changeUIPanel(panel);
    }

    /// <summary>
    /// The panel is activated before the duplicate check. Re-selecting the current panel skips the
    /// sound, tutorial, hiding, scrolling change and fade.
    /// </summary>
    public void changeUIPanel(GameObject panel) {
        panel.SetActive(true);
        if (activeUIPanel == panel)
        {
            return;
        }
        if (panel.GetComponent<PanelPropertiesScript>().panelName == FullScreenPanels.Shop)
        {
            gameObject.GetComponent<SoundSystem>().PlaySoundEffect("shop_door");
        }

        // load tutorial if possible
        if (panel.GetComponent<LoadTutorialFromGuiScript>() != null) {
            panel.GetComponent<LoadTutorialFromGuiScript>().LoadTutorial();
        }
        else {
            logger.Debug("no load tutorial script found");
        }

        // The previous panel stays visible underneath when the new panel sets dontHideStandardUI.
        if (panel.GetComponent<PanelPropertiesScript>().dontHideStandardUI == false && activeUIPanel != null) {
            activeUIPanel.SetActive(false);
        }
        activeUIPanel = panel;
        if (panel.GetComponent<PanelPropertiesScript>().isFullScreen) {
            isCurrentPanelFullscreen = true;
            scrollingManager.HardLockScrolling();
        } else {
            isCurrentPanelFullscreen = false;
            scrollingManager.HardUnlockScrolling();
        }

        fadeInGui();
    }

    /// <summary>
    /// Does nothing when the standard panel is already active.
    /// </summary>
    public static void ReturnToStandardUI()
    {
        CanvasManager canvasManager = GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>();
        if (canvasManager.activeUIPanel != canvasManager.standardUIPanel) {
            canvasManager.changeUIPanel(canvasManager.standardUIPanel);
        }
    }

    public void showFullScreenDialogue(FullScreenPanels panelName) {
        foreach (GameObject g in fullScreenPanels) {
            if (g.GetComponent<PanelPropertiesScript>().panelName == panelName) {
                g.SetActive(true);
                return;
            }
        }
    }

    public GameObject GetActiveFullScreenDialogueObject() {
        foreach (GameObject g in fullScreenPanels) {
            if (g.activeSelf) {
                return g;
            }
        }
        return null;
    }

    /// <summary>
    /// The first active panel in fullScreenPanels decides the result, so list order matters. It
    /// blocks input only when that panel is not GameSelection, RegistrationPopup, Shop or
    /// WinDialogue. Example: with only the shop open, this returns false and tiles still respond.
    /// </summary>
    internal static bool GetIsFullScreenDialogueActive()
    {
        bool isFullScreenDialogueActive = false;
        GameObject canvasManagerObject = GameObject.FindGameObjectWithTag("CanvasManager");
        if (canvasManagerObject != null)
        {
            CanvasManager canvasManager = canvasManagerObject.GetComponent<CanvasManager>();
            if (canvasManager != null)
            {
                GameObject fullScreenDialogueObject = canvasManager.GetActiveFullScreenDialogueObject();
                if (fullScreenDialogueObject != null 
                    && !fullScreenDialogueObject.name.Equals(GAME_SELECTION)
                    && !fullScreenDialogueObject.name.Equals(REGISTRATION_POPUP)
                    && !fullScreenDialogueObject.name.Equals(SHOP)
                    && !fullScreenDialogueObject.name.Equals(WIN_DIALOGUE))
                {
                    isFullScreenDialogueActive = true;
                }
            }
        }
        return isFullScreenDialogueActive;
    }

    public void hideFullScreenDialogue(FullScreenPanels panelName) {
        foreach (GameObject g in fullScreenPanels) {
            if (g.GetComponent<PanelPropertiesScript>().panelName == panelName) {
                g.SetActive(false);
                return;
            }
        }
    }

    /// <summary>
    /// Only the first matching panel is changed. Its first Button's listeners are replaced, and its
    /// first EventTrigger child is destroyed.
    /// </summary>
    public void AddButtonAction(FullScreenPanels panelName, UnityEngine.Events.UnityAction action) {
        foreach (GameObject g in fullScreenPanels) {
            if (g.GetComponent<PanelPropertiesScript>().panelName == panelName) {
                UnityEngine.UI.Button buttonComponent = g.GetComponentInChildren<UnityEngine.UI.Button>();
                buttonComponent.onClick.RemoveAllListeners();
                buttonComponent.onClick.AddListener(action);
                EventTrigger eventTrigger = g.GetComponentInChildren<EventTrigger>();
                Destroy(eventTrigger);
                return;
            }
        }
    }

    /// <summary>
    /// The first button gets action1 and the second, if present, gets action2, in
    /// GetComponentsInChildren order.
    /// </summary>
    public void AddButtonsActions(FullScreenPanels panelName, UnityEngine.Events.UnityAction action1, UnityEngine.Events.UnityAction action2) {
        foreach (GameObject g in fullScreenPanels) {
            if (g.GetComponent<PanelPropertiesScript>().panelName == panelName) {
                UnityEngine.UI.Button[] buttonComponents = g.GetComponentsInChildren<UnityEngine.UI.Button>();
                buttonComponents[0].onClick.RemoveAllListeners();
                buttonComponents[0].onClick.AddListener(action1);
                if (buttonComponents.Length > 1)
                {
                    buttonComponents[1].onClick.RemoveAllListeners();
                    buttonComponents[1].onClick.AddListener(action2);
                }
                return;
            }
        }
    }

    /// <summary>
    /// An unknown panel name does nothing.
    /// </summary>
    public void changeUIPanel(FullScreenPanels panelName) {
        foreach (GameObject g in fullScreenPanels) {
            if (g.GetComponent<PanelPropertiesScript>().panelName == panelName) {
                changeUIPanel(g);
                return;
            }
        }
    }

    public void ChangeStandardUI(SwipingScenes scene) {
        standardUIPanel.GetComponent<StandardUIManager>().SceneChangedToScene(scene);
    }

// Scrolling

    public void UILockScrolling()
    {
        // Soft UI locks come from Update; hard locks come from full-screen panels in
        // changeUIPanel.
        scrollingManager.UILockScrolling();
    }

    public void UIUnlockScrolling()
    {
        scrollingManager.UIUnlockScrolling();
    }

    public void HardLockScrolling()
    {
        scrollingManager.HardLockScrolling();
    }

    public void HardUnlockScrolling()
    {
        scrollingManager.HardUnlockScrolling();
    }

    public void ScrollToScene(SwipingScenes scene)
    {
        scrollingManager.ScrollToScene(scene);
    }
}
