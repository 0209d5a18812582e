/*
 * Owns the three standard-UI buttons and remembers which swiping scene is active.
 * SceneChangedToScene picks the middle button's sprite for a new scene and decides whether the
 * buttons are shown. MiddleButtonPressed uses the remembered scene to choose its action.
 * Scene-specific middle-button behaviour comes from ButtonPopupScript components on the middle
 * button. Scenes without one fall back to the win dialogue when prizes are pending, or else to
 * scrolling to the lottery scene.
 */
using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu.WinDialogue;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.TutorialManager;
using Assets.MeldeBex.Utils;
using UnityEngine;
using UnityEngine.UI;

public class StandardUIManager : MonoBehaviour
{

    public GameObject leftButton;

    public GameObject middleButton;

    public GameObject rightButton;


    public Sprite defaultMiddleButtonSprite;

    public Sprite wonMiddleButtonSprite;
  
    /// <summary>
    /// Holds the enum's default value until SceneChangedToScene first runs; LeftButtonActor treats
    /// that default like Lottery.
    /// </summary>
    private SwipingScenes activeScene;

    static Logger logger = new Logger(typeof(StandardUIManager));

    public void SceneChangedToScene(SwipingScenes scene)
    {
        logger.Debug("changing standardUI to " + scene);

        // Set Active Scene
        activeScene = scene;

        // Change MiddleButton
        var foundSceneButton = false;
        var app = ApplicationHandler.GetJalvariaApplication();
        // If several ButtonPopupScript components match the scene, the last one's sprite wins.
        foreach (var scenePopupScript in middleButton.GetComponents<ButtonPopupScript>())
        {
            if (scenePopupScript.scene == scene)
            {
                middleButton.GetComponent<UnityEngine.UI.Button>().image.sprite = scenePopupScript.sprite ;
                foundSceneButton = true;
            }
        }

        // else try it with won prize text change
        if (!foundSceneButton)
        {
            // The won sprite needs a non-null, non-empty wonPrizes list; otherwise the default
            // sprite is used.
            if (app.wonPrizes != null && app.wonPrizes.Count != 0)
            {
                middleButton.GetComponent<UnityEngine.UI.Button>().image.sprite = wonMiddleButtonSprite;
            }
            else
            {
                middleButton.GetComponent<UnityEngine.UI.Button>().image.sprite = defaultMiddleButtonSprite;
            }
        }

        if (!Config.HideTutorial())
        {
            // While the next tutorial belongs to this scene, all three buttons are hidden; when
            // Config hides tutorials, the buttons are always shown.
            if (TutorialMaster.IsNextTutorialOnSwipingScene(scene))
            {
                SetButtonsActive(false);
            }
            else
            {
                SetButtonsActive(true);
            }
        }
        else
        {
            SetButtonsActive(true);
        }
    }
   
    public void SetButtonsActive(bool active)
    {
        middleButton.SetActive(active);
        rightButton.SetActive(active);
        leftButton.SetActive(active);
    }

    internal SwipingScenes GetActiveScene()
    {
        return activeScene;
    }

    public void MiddleButtonPressed()
    {
        // Presses during a full-screen dialogue are ignored; otherwise the button sound plays
        // before either branch.
        if (!CanvasManager.GetIsFullScreenDialogueActive())
        {
            GameObject canvasManager = GameObject.FindGameObjectWithTag("CanvasManager");
            canvasManager.GetComponent<SoundSystem>().PlaySoundEffect("button");

            if (activeScene == SwipingScenes.Lottery)
            {
                GameObject scrollingManagerObject = GameObject.FindGameObjectWithTag("ScrollingManager");
                ScrollingManager scrollingManager = scrollingManagerObject.GetComponent<ScrollingManager>();

                SwipingSceneManager lotteryScene = null;
                scrollingManager.swipingSceneManagers.TryGetValue(SwipingScenes.Lottery, out lotteryScene);
                GameObject lotteryinfo = null;
                // The LotteryInfo popup is taken from the lottery scene's popup table, marked as
                // the canvas's active UI panel and kept open with scrolling hard-locked.
                lotteryScene.scenePopups.TryGetValue(ScenePopups.LotteryInfo, out lotteryinfo);

                lotteryinfo.SetActive(true);
                logger.Debug("lotteryinfo is active");

                scrollingManager.canvasManager.activeUIPanel = lotteryinfo;
                scrollingManager.HardLockScrolling();
            }
            else
            {
                var foundSceneButton = false;
                foreach (var scenePopupScript in middleButton.GetComponents<ButtonPopupScript>())
                {
                    // Every matching ButtonPopupScript opens its popUpTarget, so with several
                    // matches each one is passed to changeUIPanel in turn.
                    if (scenePopupScript.scene == activeScene)
                    {
                        GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>().changeUIPanel(scenePopupScript.popUpTarget);
                        foundSceneButton = true;
                    }
                }

                var app = ApplicationHandler.GetJalvariaApplication();

                if (!foundSceneButton)
                {
                    // With no matching popup, pending prizes open the win dialogue; otherwise the
                    // view scrolls to the lottery scene.
                    if (app.wonPrizes != null && app.wonPrizes.Count != 0)
                    {
                        GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>().changeUIPanel(FullScreenPanels.WinDialogue);
                    }
					else 
					{
                        GameObject.FindGameObjectWithTag("ScrollingManager").GetComponent<ScrollingManager>().ScrollToScene(SwipingScenes.Lottery);
                    }
                }
            }
        }
    }
}
