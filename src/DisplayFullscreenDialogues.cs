/*
 * Static tracker for the single full-screen dialogue that may be open. CanvasManager, looked up by
 * tag on every call, does the actual showing and hiding. activeFullscreenDialogue holds the open
 * panel, with Unknown meaning none. Showing closes any open dialogue first, so at most one is
 * recorded at a time. The button-action helpers attach callbacks to whichever dialogue is
 * recorded, so they belong after ShowFullScreenDialogue.
 */
using Assets.MeldeBex.MainMenu.TreasureGainedDialogue;
using UnityEngine.Events;

using UnityEngine;

public class DisplayFullscreenDialogues : MonoBehaviour
{
    static Logger logger = new Logger(typeof(DisplayFullscreenDialogues));

    /// <summary>
    /// Public and static, so any caller can read it; every Show and Hide updates it.
    /// </summary>
    public static Assets.MeldeBex.MainMenu.FullScreenPanels activeFullscreenDialogue =Assets.MeldeBex.MainMenu.FullScreenPanels.Unknown;

    public static void ShowFullScreenDialogue(Assets.MeldeBex.MainMenu.FullScreenPanels panelName)
    {
        // If there is still an active dialogue, we first close it.
        // For Instance that happens when the RetryDialogue is active and a new web request triggers the
        // RaffleDialogue.
        if (activeFullscreenDialogue!=Assets.MeldeBex.MainMenu.FullScreenPanels.Unknown)
        {
            HideFullScreenDialogue();
        }

        logger.Debug("show panel" + panelName);

        // Get Canvasmanager
        CanvasManager canvasManager = GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>();

        // Recorded before the canvas call, so the dialogue is already tracked as active while
        // CanvasManager shows it.
        activeFullscreenDialogue = panelName;

        canvasManager.showFullScreenDialogue(panelName);
    }

    public static void HideFullScreenDialogue()
    {
        // Calling this with nothing open does nothing, so repeated hides have no effect.
        if (activeFullscreenDialogue==Assets.MeldeBex.MainMenu.FullScreenPanels.Unknown)
        {
            return;
        }
        logger.Debug("hide panel" + activeFullscreenDialogue);

        // Get Canvasmanager
        CanvasManager canvasManager = GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>();

        canvasManager.hideFullScreenDialogue(activeFullscreenDialogue);

        activeFullscreenDialogue = Assets.MeldeBex.MainMenu.FullScreenPanels.Unknown;
    }

    public static void AddOkButtonAction(UnityAction action)
    {
        logger.Debug("AddOkButtonAction" + activeFullscreenDialogue);

        // Get Canvasmanager
        CanvasManager canvasManager = GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>();

        // If no dialogue is recorded, Unknown is passed on as the target panel.
        canvasManager.AddButtonAction(activeFullscreenDialogue, action);
    }

    public static void AddButtonsActions(UnityAction action1, UnityAction action2)
    {
        logger.Debug("AddButtonsActions" + activeFullscreenDialogue);

        // Get Canvasmanager
        CanvasManager canvasManager = GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>();

        canvasManager.AddButtonsActions(activeFullscreenDialogue, action1, action2);
    }
}
