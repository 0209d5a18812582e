/*
 * Loads a sub-game in two stages. The static LoadLevel records the game and quest type and
 * switches to the loader scene. In that scene, Start shows a spinner, sets the orientation hint
 * from a fixed per-game table and asks the game service for the media; when the paths arrive, they
 * are stored statically and the play button is shown. GoToSubGameNow removes the loader UI and
 * schedules the load, and goNowToLevel starts the timing measurements and loads the scene named
 * after the game type. The static fields outlive the scene change, so the games' scripts read them
 * through the static getters.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.quest;

using Assets.AppEntities;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.GUI.Quest;
using Assets.MeldeBex.Games.Integration;
using Assets.MeldeBex.Utils;


namespace Assets.MeldeBex.Games {
    public class SubGameLoaderScript : DelayedLevelLoader {

        #region variables
        
        private IntegrationStarter integrationStarter;

        #region screen objects
        public GameObject canvas;
        #endregion

        #endregion

        #region static variables

        /// <summary>
        /// Cleared by each LoadLevel call and set through SetAppGame. While it is null, resuming
        /// from a pause can reload the scrolling manager.
        /// </summary>
        static AppGame appGame;

        /// <summary>
        /// Set only by the media callback in Start. It stays null until paths arrive, and in that
        /// case GetTexture2D logs and returns null.
        /// </summary>
        static string[] mediaPaths;

        static QuestType? questType;

        static GameType nextSubGameType;

        #endregion

        #region nonstatic variables

        bool isDataAlreadyLoaded;

        #endregion

        #region UI-GameObjects
        #region in swap game
        public GameObject playButton;
        public GameObject rotatingDiamond;
        public GameObject rotateYourPhoneToLandscape;
        public GameObject rotateYourPhoneToPortrait;
        public IntegrationController integrationController;
        public OrientationObserver orientationObserver;
        public AutoRotateLandscape autoRotateLandscape;
        public ScrollingMasterLoader scrollingMasterLoader;
        #endregion

        #endregion

        #region dictionaries

        /// <summary>
        /// Maps each game type to the orientation it needs. Start indexes this table directly, so a
        /// game type missing from it throws KeyNotFoundException.
        /// </summary>
        Dictionary<GameType, SubGameInformation> subGameInformations = new Dictionary<GameType, SubGameInformation>{
            {   GameType.FindDifferencesGame     ,   new SubGameInformation{orientation = ScreenOrientation.Portrait}        },
            {   GameType.OneHandedBanditGame     ,   new SubGameInformation{orientation = ScreenOrientation.LandscapeLeft}   },
            {   GameType.RubberGame              ,   new SubGameInformation{orientation = ScreenOrientation.LandscapeLeft}   },
            {   GameType.MatchMakingMemoryGame   ,   new SubGameInformation{orientation = ScreenOrientation.LandscapeLeft}   },
            {   GameType.BlockGame               ,   new SubGameInformation{orientation = ScreenOrientation.LandscapeLeft}   },
            {   GameType.SwapGame                ,   new SubGameInformation{orientation = ScreenOrientation.LandscapeLeft}   },
            {   GameType.SlingShotGame           ,   new SubGameInformation{orientation = ScreenOrientation.Portrait}        },
            {   GameType.SpotGame           ,   new SubGameInformation{orientation = ScreenOrientation.LandscapeLeft}   }
        };
        #endregion

        #region method and fields for logging
        private static Logger logger = new Logger(typeof(SubGameLoaderScript));
        #endregion

        #region public methods

        /// <summary>
        /// Destroys each loader UI object that still exists and clears its field, so a repeated
        /// call skips the objects already gone.
        /// </summary>
        internal void Dispose() {
            if (playButton != null) {
                Destroy(playButton);
                playButton = null;
            }

            if (rotatingDiamond != null) {
                Destroy(rotatingDiamond);
                rotatingDiamond = null;
            }

            if (rotateYourPhoneToLandscape != null) {
                Destroy(rotateYourPhoneToLandscape);
                rotateYourPhoneToLandscape = null;
            }

            if (rotateYourPhoneToPortrait != null) {
                Destroy(rotateYourPhoneToPortrait);
                rotateYourPhoneToPortrait = null;
            }
            if(canvas != null) {
                Destroy(canvas);
                canvas = null;
            }
        }

        void Awake() {
            integrationStarter = null;
        }

        internal void EnableLandscapeAutoRotate() {
            autoRotateLandscape.enabled = true;
        }

        /// <summary>
        /// Removes both orientation hints together, but only when the landscape hint still exists.
        /// </summary>
        internal void DestroyOrientationSuggestionGraphics() {
            if (rotateYourPhoneToLandscape != null) {
                this.rotateYourPhoneToPortrait.SetActive(false);
                Destroy(this.rotateYourPhoneToPortrait);
                this.rotateYourPhoneToPortrait = null;

                this.rotateYourPhoneToLandscape.SetActive(false);
                Destroy(this.rotateYourPhoneToLandscape);
                this.rotateYourPhoneToLandscape = null;
            }
        }

        /// <summary>
        /// An index past the end is clamped to the last path. For example, index 3 with two paths
        /// uses index 1.
        /// </summary>
        internal static Texture2D GetTexture2D(int indexOfTexture) {
            if (mediaPaths != null) {
                if(indexOfTexture > mediaPaths.Length - 1) {
                    indexOfTexture = mediaPaths.Length - 1;
                }
                if (!string.IsNullOrEmpty(mediaPaths[indexOfTexture])) {

                    // The first file's byte count only sizes the starting texture. The length is
                    // divided by 144 and square-rooted to get a 16:9 size: 14400 bytes gives 10,
                    // so the texture starts at 160 by 90. LoadImage then resizes it to the decoded
                    // image.
                    byte[] fileData = System.IO.File.ReadAllBytes(mediaPaths[0]);

                    float min = Mathf.Sqrt(fileData.Length / 16.0f / 9.0f);

                    Texture2D texture = new Texture2D(Mathf.RoundToInt(min * 16), Mathf.RoundToInt(min * 9), TextureFormat.RGB24, true, false);
                    texture.LoadImage(System.IO.File.ReadAllBytes(mediaPaths[indexOfTexture]));

                    return texture;
                } else {
                    logger.Debug("string.IsNullOrEmpty(mediaPaths[indexOfTexture])");
                }
            } else {
                logger.Debug("mediaPaths == null");
            }
            return null;
        }

        internal static void SetAppGame(AppGame appGame) {
            SubGameLoaderScript.appGame = appGame;
        }

        internal static AppGame GetAppGame() {
            return SubGameLoaderScript.appGame;
        }

		public static string[] GetMediaPaths() {
			return mediaPaths;
		}

        /// <summary>
        /// Must run before the loader scene starts, because Start reads nextSubGameType and
        /// questType. It also marks the app as navigating away, so the pause handler does not
        /// reload the scrolling manager in between.
        /// </summary>
        public static void LoadLevel(GameType subGame, QuestType? questType) {
            DebriefScreenLoader.postRequestSendAlready = false;
            appGame = null;
            logger.Debug("inside LoadLevel");
            SubGameLoaderScript.questType = questType;
            nextSubGameType = subGame;
            UnityEngine.Application.LoadLevel("SubGameLoader");
            GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().isNavigatingAway = true;
        }

        public static GameType GetCurrentGameType() {
            return nextSubGameType;
       }

        #endregion

        #region Overriden methods
        /// <summary>
        /// Scene names must match the GameType names exactly; for example, GameType.SpotGame loads
        /// the scene "SpotGame". The stopwatch and brand duration start just before that load.
        /// </summary>
        protected override void goNowToLevel() {
            StopWatchClock.Start();
            MeasureGameAndBrandDuration.StartBrandDuration();
            UnityEngine.Application.LoadLevel(nextSubGameType.ToString());
        }
        #endregion

        /// <summary>
        /// On resume, the scrolling manager is reloaded only while appGame is still null and the
        /// app is not already navigating away.
        /// </summary>
        private void OnApplicationPause(bool paused) {
            if (!paused) {
                if (appGame == null && !GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().isNavigatingAway) {
                    GetComponent<ScrollingMasterLoader>().LoadScrollingManager();
                }
            }
        }

        void Start() {
            rotatingDiamond.SetActive(true);
            isDataAlreadyLoaded = false;
            GameObject.FindGameObjectWithTag("MainMenuObject").GetComponent<MainMenuController>().SetMainMenuComponentsActiveForGames(false);

            GameObject canvasManagerGameObject = GameObject.FindGameObjectWithTag("CanvasManager");
            CanvasManager canvasManager = canvasManagerGameObject.GetComponent<CanvasManager>();

            canvasManager.GetComponent<Canvas>().worldCamera = Camera.main;

            autoRotateLandscape.enabled = false;

            // Runs when the game service delivers media paths. A null result leaves the spinner
            // showing and the play button hidden.
            Action<string[]> loadedSprite = (string[] mediaPaths) => {
                logger.Debug("loaded images!");
                if (mediaPaths != null) {
                    this.isDataAlreadyLoaded = true;
                    // Kept in the static field, so the sub-game scene can still read the paths
                    // after this loader scene is gone.
                    SubGameLoaderScript.mediaPaths = mediaPaths;

                    if (this.playButton != null) {
                        this.playButton.SetActive(true);
                    }
                    if (this.rotatingDiamond != null) {
                        this.rotatingDiamond.SetActive(false);
                        Destroy(this.rotatingDiamond);
                        this.rotatingDiamond = null;
                    }
                }
            };

            GameService.GetGameOfType(nextSubGameType, loadedSprite, questType);

            integrationController.LoadIntegration(nextSubGameType);

            playButton.SetActive(false);

            // Only Portrait entries pass false to the observer; LandscapeLeft entries pass true.
            ScreenOrientation orientation = subGameInformations[nextSubGameType].orientation;

            if (orientation == ScreenOrientation.Portrait) {
                orientationObserver.Initialize(false);
            } else {
                orientationObserver.Initialize(true);
            }

            // For a game started from a quest, the quest is marked as played as soon as the loader
            // starts. The quest type must be a key in the application's quest table.
            if(questType != null) {
                Dictionary<QuestType, QuestActor> subGamesInQuests = Assets.MeldeBex.Application.ApplicationHandler.GetJalvariaApplication().subGamesInQuests;

                subGamesInQuests[((QuestType)questType)].SetGameWasPlayed(true);
            }
        }

        /// <summary>
        /// Shows or hides the hint for the requested orientation and always hides the other one.
        /// Either object may already be destroyed, hence the null checks.
        /// </summary>
        internal void SetActiveOrientationSuggestion(bool isLandscape, bool active) {
            if (isLandscape) {
                if (rotateYourPhoneToPortrait != null) {
                    rotateYourPhoneToPortrait.SetActive(false);
                }
                if (rotateYourPhoneToLandscape != null) {
                    rotateYourPhoneToLandscape.SetActive(active);
                }
            } else {
                if (rotateYourPhoneToPortrait != null) {
                    rotateYourPhoneToPortrait.SetActive(active);
                }
                if (rotateYourPhoneToLandscape != null) {
                    rotateYourPhoneToLandscape.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Removes the play button and the canvas, then schedules the level load with a delay of 0.
        /// </summary>
        public void GoToSubGameNow() {
            Destroy(this.playButton);
            Destroy(this.canvas);

            this.canvas = null;
            this.playButton = null;
            setReadyToGoSoon(0);
        }

        private class SubGameInformation {
            public ScreenOrientation orientation { get; set; }
        }
    }
}
