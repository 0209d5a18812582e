/*
 * Closes the shop: refreshes boosts on every swiping scene, removes any open tutorial overlay, and
 * returns either to game selection or to the standard UI. GoToShopButton sets the static
 * returnBackToGameSelection flag when the shop opens, and this class reads it on exit.
 */
using System.Collections.Generic;
using Assets.MeldeBex.GameSelection;
using Assets.MeldeBex.TutorialManager;
using   Assets.MeldeBex.Request;
using Assets.MeldeBex.Utils;
using Assets.MeldeBex.Services;
using com.jalvaria.core.entities.item.boost;
using UnityEngine;

namespace Assets.MeldeBex.MainMenu.Shop
{
    class ExitShopButton : MonoBehaviour
    {
        internal static bool returnBackToGameSelection = false;

        public void ExitShopButtonPressed()
        {
            foreach (KeyValuePair<SwipingScenes, SwipingSceneManager> keyVal in GameObject.FindWithTag("ScrollingManager").GetComponent<ScrollingManager>().swipingSceneManagers)
            {
                keyVal.Value.UpdateBoosts();
            }

            if (GameObject.FindGameObjectWithTag("Tutorial") != null)
            {
                // Destroys the tutorial object's parent, so the whole overlay goes rather than
                // only the tagged child.
                Destroy(GameObject.FindGameObjectWithTag("Tutorial").transform.parent.gameObject);
            }

            if (returnBackToGameSelection)
            {
                // The flag is cleared before it is acted on, so the next exit defaults to the
                // standard UI.
                returnBackToGameSelection = false;
                CanvasManager.ReturnToStandardUI();
                CanvasManager.ChangeUIPanel(FullScreenPanels.GameSelection);
            }
            else
            {
                // Re-enables the game container buttons that GoToShopButton disabled on entry.
                GameContainerActor.allowedToUseButtons = true;
                CanvasManager canvasManager = GameObject.FindWithTag("CanvasManager").GetComponent<CanvasManager>();
                canvasManager.changeUIPanel(canvasManager.standardUIPanel);

                if (!TutorialMaster.IsTutorialFinished(TutorialType.ShopTutorial2))
                {
                    // Runs the delayed button re-activation on the ImmortalMonoBehaviour object
                    // rather than on this button, since Unity stops a coroutine when its host
                    // object is deactivated.
                    ImmortalMonoBehaviour.GetGameObject().GetComponent<ImmortalMonoBehaviour>().StartCoroutine(
                        Timer.WaitEndOfFrame(5, () =>
                        {
                            StandardUIManager standardUIManager = GameObject.FindGameObjectWithTag("StandardUI").GetComponent<StandardUIManager>();
                            standardUIManager.SetButtonsActive(true);
                        }));
                }
            }
        }
    }
}
