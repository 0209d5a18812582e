namespace Assets.MeldeBex.Request
{
    using System.Collections;
    using System.Collections.Generic;
    using Assets.MeldeBex.Application;
    using Assets.MeldeBex.PushNotification;
    using Assets.MeldeBex.Services;
    using Assets.MeldeBex.Task;
    using com.jalvaria.core.dto.app.action;
    using com.jalvaria.core.dto.app.request;
    using com.jalvaria.core.dto.app.response;
    using UnityEngine;
    using Logger = global::Logger;
    using UnityEngine.SceneManagement;
    using com.jalvaria.core.dto.app;
    using Assets.MeldeBex.MainMenu;

    //! \brief Class to call between different MonoBehaviours.
    //! This is needed whenever  we have to call methods from one MonoBehaviour to another.
    //! For example calling a request here and then execute something in the main menu after the request has finished.
    //! If we don't have/use this class, we cannot call the code within a request-response cycle in the main menu, because the request
    //! will be executed within this class.
    class ImmortalMonoBehaviour : MonoBehaviour
    {
        private static Logger logger = new Logger(typeof(ImmortalMonoBehaviour));
      
        private ScrollingManager scrollingManager;
      
        public bool       isNavigatingAway;

        public MonoBehaviour GetMonoBehaviour()
        {
            return this;
        }

        public static GameObject GetGameObject()
        {
            return GameObject.FindGameObjectWithTag("ImmortalMonobehaviour");
        }

        /// <summary>
        /// On pause a close action is sent only once the scrolling master has finished loading, and
        /// not while the app is deliberately navigating away, for example to open an external page.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                logger.Debug("Pause");
                if (GetScrollingManager().scrollingMasterLoadingFinished &&
                    !this.isNavigatingAway)
                {
                    FireClosedRequest();
                }
            } else
            {
                logger.Debug("Resume");
                // On resume the start call runs only if the pause was not caused by navigating
                // away; in that case the flag is just reset so the next real pause and resume are
                // handled normally.
                if (GetScrollingManager().scrollingMasterLoadingFinished)
                {
                    if (!this.isNavigatingAway)
                    {
                        PerformStartCall();
                    } else
                    {
                        this.isNavigatingAway = false;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the scrolling manager by tag first and falls back to the main menu controller.
        /// It also re-enables the manager because callers read its state and lock or unlock
        /// scrolling through it.
        /// </summary>
        private ScrollingManager GetScrollingManager()
        {
            if (scrollingManager == null)
            {
                GameObject scrollingManagerObject = GameObject.FindGameObjectWithTag("ScrollingManager");
                if (scrollingManagerObject != null) {
                    scrollingManager = scrollingManagerObject.GetComponent<ScrollingManager>();
                }
            }

            if (scrollingManager == null) {
                // This throws if no object carries the MainMenuObject tag, so the fallback assumes
                // the main menu scene is loaded.
                scrollingManager = GameObject.FindGameObjectWithTag("MainMenuObject").GetComponent<MainMenuController>().GetScrollingManager();
            }

            if (!scrollingManager.enabled)
            {
                scrollingManager.enabled = true;
            }
            return scrollingManager;
        }

        /// <summary>
        /// Sends a close action as a non-strict request. No success or error listener is given, so
        /// the reply is ignored.
        /// </summary>
        public void FireClosedRequest()
        {
            CloseAppAction closeAction = new CloseAppAction();
            ActionService.FillCommonFieldsInAction(closeAction);

            NonStrictRequest closeRequest = new NonStrictRequest();
            closeRequest.action = closeAction;

            NonStrictTask task = new NonStrictTask(closeRequest);
            NetworkService.ExecuteTask<PlaySpResponse>(task, null, null);
        }

        //! \brief Resumes the game after pause
        //! In Unity the game  call stash are lost when the App is started in the background after it was terminated (complete closed in the appSwitch(this means pressing home button or goint to notification bar)).
        //! This result in e.g. loading indicators remaining forever.
        //! This method tests if the game is still present by just sending a start call. 
        //! If there an Invalid Session Exception will be fired and all local data will be deleted and the game will start from scratch.
        //! If no exception is fired the game will continue as expected.
        public void PerformStartCall()
        {
            // Scrolling is locked before the splash screen loads, and it is unlocked only in the
            // success callback of the start call.
            GetScrollingManager().HardLockScrolling();
            StartCoroutine(ShowSplashScreenAndPerformStartCall());
        }

        private IEnumerator ShowSplashScreenAndPerformStartCall()
        {
            // The splash screen is loaded additively so the current menu scene stays alive beneath
            // it. It is destroyed again by tag once the start call succeeds.
            AsyncOperation loadingNextSplashScreenScene = Application.LoadLevelAdditiveAsync("SplashScreen");

            yield return loadingNextSplashScreenScene;
            // Waiting one more frame lets the additive scene finish instantiating before the
            // dialogue layer is reordered.
            yield return new WaitForEndOfFrame();

            StartRequest startRequest = new StartRequest();
            StartAction startAction = new StartAction();
            // The last sync timestamp is sent so the server can return only the data that changed
            // since then.
            startAction.syncTimestamp = ApplicationHandler.GetJalvariaApplication().syncTimeStamp;

            ActionService.FillCommonFieldsInAction(startAction);

            startRequest.action = startAction;

            StartTask task = new StartTask(startRequest);

            // Bring the fullscreen dialogue to the front
            GameObject fullscreenDialogues = GameObject.FindGameObjectWithTag("FullscreenDialogues");
            if (fullscreenDialogues != null)
            {
                // Making the dialogues the last sibling draws them above the newly loaded splash
                // screen.
                fullscreenDialogues.transform.SetAsLastSibling();
            }

            NetworkService.ExecuteTask<StartResponse>(
                task,
                delegate (StartResponse startResponse)
                {
                    CanvasManager canvasManager = GameObject.FindWithTag("CanvasManager").GetComponent<CanvasManager>();

                    // The start response is applied before any panel is refreshed, because the
                    // panels read their state from the application object.
                    ApplicationHandler.HandleStartResponse(startResponse);

                    // Hide all fullscreenDialogues
                    DisplayFullscreenDialogues.HideFullScreenDialogue();

                    GameObject.FindGameObjectWithTag("FullscreenDialogues").GetComponent<AppDownloadPushNotificationListener>().CheckRewardsInStartCall();

                    List<WonPrize> wonPrizes = ApplicationHandler.GetJalvariaApplication().wonPrizes;

                    // A win dialogue opens only when the refreshed application holds at least one
                    // won prize.
                    if (wonPrizes != null && wonPrizes.Count > 0)
                    {
                        GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>().changeUIPanel(FullScreenPanels.WinDialogue);
                    }

                    if (startResponse.quests != null)
                    {
                        // This uses the cached field, which the earlier call to
                        // GetScrollingManager already set.
                        scrollingManager.UpdateQuestScreens();
                    }

                    // This is set when player data arrived. The shop then refreshes as well, since
                    // its prices and coin totals depend on the player.
                    bool playerDataArrived = false;
                    List<GameObject> fullScreenPanels = canvasManager.fullScreenPanels;

                    // We need to update the profile page and the shop page on startcall
                    if (startResponse.player != null)
                    {
                        foreach (GameObject fullScreenPanel in fullScreenPanels)
                        { 
                            if (fullScreenPanel.GetComponent<PanelPropertiesScript>().panelName == FullScreenPanels.Profile)
                            {
                                Assets.MeldeBex.MainMenu.Profile.ProfileScript script = fullScreenPanel.GetComponent<Assets.MeldeBex.MainMenu.Profile.ProfileScript>();
                                if (script != null)
                                {
                                    script.Init();
                                }
                                // Only the first panel named Profile is initialised.
                                break;
                            }
                        }

                        playerDataArrived = true;
                    }

                    // The shop refreshes when new player data or new items arrived.
                    if (playerDataArrived || startResponse.items != null)
                    {
                        foreach (GameObject fullScreenPanel in fullScreenPanels)
                        {
                            if (fullScreenPanel.GetComponent<PanelPropertiesScript>().panelName == FullScreenPanels.Shop)
                            {
                                GameObject shopContent = GameObject.FindWithTag("ShopContent");
                                if (shopContent != null)
                                {
                                    BuyableItemScript[] buyableItems = shopContent.GetComponentsInChildren<BuyableItemScript>();
                                    foreach (BuyableItemScript item in buyableItems)
                                    {
                                        item.Init();
                                    }
                                }

                                GameObject boostObject = GameObject.FindWithTag("BoosterDescription");
                                if (boostObject != null)
                                {
                                    BoostDescriptionScript boostDescription = boostObject.GetComponent<BoostDescriptionScript>();
                                    if (boostDescription != null)
                                    {
                                        boostDescription.UpdateTotalCoins();
                                    }
                                }
                                break;
                            }
                        }
                    }

                    scrollingManager.HardUnlockScrolling();

                    // The splash screen is destroyed and unused assets are released only on
                    // success. If the start call fails, the splash screen and the scroll lock stay
                    // in place.
                    Destroy(GameObject.FindGameObjectWithTag("SplashScreen"));
                    Resources.UnloadUnusedAssets();

                },
                null);

        }
    }
}
