/*
 * Follows a game from the tile that starts it to the debrief. Tiles on a quest map or on the
 * selection panel go through ChangeScenesScript and SubGameLoaderScript. These record the game
 * type and quest in static fields and load the SubGameLoader scene. The loader fetches the game
 * from the GameServer, caches its media, waits for landscape before showing the tutorial, and
 * loads the game on Play. DebriefScreenLoader evaluates a finished game once, spends its boosts
 * and computes loot, then loads the debrief after a delay. Helpers set up the menu and the
 * selection panel, put a game in place without fetching it, and wait until every queued action has
 * reached the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.AppEntities;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.GameSelection;
using Assets.MeldeBex.Games;
using Assets.MeldeBex.Games.Integration;
using Assets.MeldeBex.GUI.Quest;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Services;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.item.boost;
using com.jalvaria.core.entities.item.loot;
using com.jalvaria.core.entities.match;
using com.jalvaria.core.entities.quest;
using Server;
using UnityEngine;
using UnityEngine.UI;
using GameEntity = com.jalvaria.core.entities.game.Game;

namespace Game.Tests
{
    /// <summary>The way into a game and out of it (jobs 14 tile part, 23, 32, 33).</summary>
    public class GameFlowTests
    {
        [Fact]
        public void AMapTilesPlayButtonStartsItsGameInTheMapsQuestAndASelectionTileInNone()
        {
            JalvariaApplication app = MenuWorld.Player(0);
            GameObject menu = World.Tagged("ScrollingManager");
            ScrollingManager scrolling = menu.AddComponent<ScrollingManager>();
            // The map's tiles belong to the forest scene, so a manager for Forest must exist
            // before the map is built.
            scrolling.swipingSceneManagers[SwipingScenes.Forest] = new SwipingSceneManager(SwipingScenes.Forest, scrolling, 18);

            // The forest map with its three tiles, each with its play button.
            GameContainerMasterMaps master = MenuWorld.QuestMap(SwipingScenes.Forest);

            QuestActor questActor = app.subGamesInQuests[QuestType.ForestQuest];
            // The active container is the tile on show; its index picks both the play button to
            // tap and the game type expected.
            int shown = Array.FindIndex(questActor.GetIsGameContainerActorActive(), active => active);
            GameObject playButton = ((GameContainerActorMaps)master.gameContainerActors[shown]).playButton;
            // The finger lifts over the tile's play button.
            Camera.main.transform.position = playButton.transform.position + new Vector3(0, 0, -10);
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            Headless.Send(playButton, "OnMouseUp");

            // The only scene loaded is the loader, and the game type and quest are left in its
            // static fields.
            Assert.Equal(new[] { "SubGameLoader" }, Headless.LoadedScenes);
            Assert.Equal(questActor.GetGameTypes()[shown], SubGameLoaderScript.GetCurrentGameType());
            Assert.Equal(QuestType.ForestQuest, LoaderQuest());
            // The immortal behaviour is flagged as navigating away from the menu.
            Assert.True(GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().isNavigatingAway);

            // A tile of the game selection panel starts its game outside any quest.
            GameContainerMasterUI selection = GameSelection();
            // StartGame is called without a quest, so the loader's quest stays null.
            selection.gameContainerActors[1].changeScenesScript.StartGame();
            Assert.Equal("SubGameLoader", Headless.LoadedScenes.Last());
            Assert.Equal(selection.gameContainerActors[1].GetGameType(), SubGameLoaderScript.GetCurrentGameType());
            Assert.Null(LoaderQuest());
            MenuWorld.NoErrors();
        }

        [Fact]
        public void TheGameSelectionOrdersItsTilesByPriorityAFirst()
        {
            JalvariaApplication app = MenuWorld.Player(0);
            // The priorities are the reverse of the build order, so a sort that left the tiles
            // alone would fail.
            app.gameTypePriorities.oneHandedBanditGamePriority = GameTypePriority.C;
            app.gameTypePriorities.blockGamePriority = GameTypePriority.B;
            app.gameTypePriorities.findDifferenceGamePriority = GameTypePriority.A;

            GameContainerMasterUI selection = GameSelection();

            // A comes before B and B before C, so the expected order is find-differences, block,
            // then one-handed bandit.
            Assert.Equal(new[] { GameType.FindDifferencesGame, GameType.BlockGame, GameType.OneHandedBanditGame },
                selection.gameContainerActors.Select(tile => tile.GetGameType()));
            // Reordering also sets each tile's ChangeScenesScript to the game it shows, so a tap
            // starts the right game.
            Assert.Equal(GameType.FindDifferencesGame, selection.gameContainerActors[0].changeScenesScript.gameType);
            MenuWorld.NoErrors();
        }

        [Fact]
        public void TheLoaderFetchesTheGameCachesItsMediaShowsTheTutorialThenPlays()
        {
            GameServer server = Menu.StartServer();
            try
            {
                StartMenu(server, server.Store.NewPlayer());
                MainMenu mainMenu = MainMenu.Build();
                // A new QuestActor starts as not played, so GetGameWasPlayed below can only be
                // true because of this start.
                ApplicationHandler.GetJalvariaApplication().subGamesInQuests[QuestType.ForestQuest] = new QuestActor();
                // Holds the integration back until the test lets it run.
                IntegrationStarter.readyToStartIntegration = false;
                // The device's landscape-left orientation is what the loader copies to
                // Screen.orientation.
                Input.deviceOrientation = DeviceOrientation.LandscapeLeft;

                ChangeScenesScript tile = new GameObject("Tile").AddComponent<ChangeScenesScript>();
                tile.gameType = GameType.SwapGame;
                tile.StartGame(QuestType.ForestQuest);

                // The loader scene and the game's tutorial scene, as far as their scripts look them up.
                GameObject loaderObject = new GameObject("SubGameLoader");
                SubGameLoaderScript loader = loaderObject.AddComponent<SubGameLoaderScript>();
                loader.canvas = new GameObject("Canvas");
                loader.playButton = new GameObject("PlayButton");
                loader.rotatingDiamond = new GameObject("RotatingDiamond");
                loader.rotateYourPhoneToLandscape = new GameObject("RotateToLandscape");
                loader.rotateYourPhoneToPortrait = new GameObject("RotateToPortrait");
                loader.autoRotateLandscape = loaderObject.AddComponent<AutoRotateLandscape>();
                loader.integrationController = loaderObject.AddComponent<IntegrationController>();
                loader.integrationController.rotatingDiamond = loader.rotatingDiamond.AddComponent<Image>();
                loader.orientationObserver = new GameObject("OrientationObserver").AddComponent<OrientationObserver>();
                loader.orientationObserver.subGameLoaderScript = loader;
                new GameObject("IntegrationMaster").AddComponent<IntegrationStarter>();
                GameObject tutorial = new GameObject("Tutorial");
                tutorial.SetActive(false);
                // The tutorial root stays inactive until the screen has turned to the right
                // position.
                new GameObject("TutorialStart").AddComponent<IntegrationEnableAfterRotatedToCorrectPosition>().root = tutorial;

                // One frame is enough for the loader to hide the menu, load the integration scene,
                // set the orientation and mark the game as played.
                Headless.Frame();
                Assert.False(mainMenu.scrolling.activeSelf);
                Assert.Contains("SwapGameIntegration", Headless.LoadedScenes);
                Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
                Assert.True(ApplicationHandler.GetJalvariaApplication().subGamesInQuests[QuestType.ForestQuest].GetGameWasPlayed());

                // The game and its media are fetched asynchronously, and the play button appears
                // once they are ready.
                Assert.True(Headless.RunUntil(() => loader.playButton.activeSelf));
                AppGame appGame = SubGameLoaderScript.GetAppGame();
                Assert.IsType<SwapGame>(appGame.playSpResponse.game);
                Assert.Equal(QuestType.ForestQuest, appGame.questType);
                string[] media = SubGameLoaderScript.GetMediaPaths();
                // The game's two media files are written to disk, and the first is loaded as a
                // texture.
                Assert.Equal(2, media.Length);
                Assert.All(media, path => Assert.True(File.Exists(path)));
                Assert.NotNull(SubGameLoaderScript.GetTexture2D(0));
                Headless.Frame();
                // The loading diamond is destroyed one frame after the media are ready.
                Assert.True(loader.rotatingDiamond == null);

                // The same media again come from the cache, at once.
                string[] cached = null;
                // Media that are already cached are handed to the callback at once, so cached is
                // set before the next line runs.
                MediaService.GetMediaForGame(appGame.playSpResponse.game, paths => cached = paths);
                Assert.Equal(media, cached);

                // The phone turned: the tutorial starts; then Play loads the game.
                Screen.width = 1280;
                Screen.height = 720;
                Headless.RunFrames(3);
                Assert.True(tutorial.activeSelf);
                loader.GoToSubGameNow();
                // Six frames pass between Play and the game's scene being loaded.
                Headless.RunFrames(6);
                Assert.Equal("SwapGame", Headless.LoadedScenes.Last());
                MenuWorld.NoErrors();
            }
            finally
            {
                Menu.Stop(server);
            }
        }

        [Fact]
        public void AFinishedGameIsEvaluatedOnceWithItsBoostAndLootThenTheDebriefLoads()
        {
            GameServer server = Menu.StartServer();
            try
            {
                PlayerStore.PlayerData p = server.Store.NewPlayer();
                // With one game left, the boost is spent by this game.
                p.items.Add(new SwapGameBoost { id = "b", auid = "boost-1", automatic = true, gameAmount = 5, remainingGames = 1 });
                JalvariaApplication app = StartMenu(server, p);
                app.quests.OfType<ForestQuest>().Single().progress = 0.25;
                // Progress starts at 0.25, the quest's maximum is 1000 points, and the loot tiers
                // sit at 100, 300 and 600 points.
                app.questValues.forestMaxPoints = 1000;
                app.gameValues.swapLevel1Category1 = 100;
                app.gameValues.swapLevel1Category2 = 300;
                app.gameValues.swapLevel1Category3 = 600;
                GameResult result = Play(GameType.SwapGame, QuestType.ForestQuest);

                DebriefScreenLoader.GoToDebriefScreen(500, 1000);
                // A second call for the same game is ignored, so its 700 points change nothing.
                DebriefScreenLoader.GoToDebriefScreen(700, 0);

                Assert.Equal(500, result.score);
                // 500 of the 1000 points adds 0.5, taking the progress from 0.25 to 0.75.
                Assert.Equal(0.75, app.quests.OfType<ForestQuest>().Single().progress);
                // That was the boost's last game.
                Assert.False(BoostService.IsBoostActive(typeof(SwapGameBoost)));
                // The debrief does not load at once. The wait shows at least a second of game time
                // passes before it does.
                Assert.DoesNotContain("Debrief", Headless.LoadedScenes);
                Assert.True(Headless.RunUntil(() => Headless.LoadedScenes.Contains("Debrief")));
                Assert.True(Time.time >= 1f);

                // Only one evaluation was sent, despite the two calls.
                EvaluateGameAction evaluation = Assert.Single(Sent<EvaluateGameAction>(server, p));
                Assert.Equal("game-1", evaluation.gameId);
                Assert.Equal(500, evaluation.gameResult.score);
                Assert.False(evaluation.gameResult.canceled);
                BoostSpentAction spent = Assert.Single(evaluation.spentBoosts);
                Assert.Equal("boost-1", spent.boostAuid);
                Assert.Equal(result.id, spent.gameResultId);
                // The server's copy of the boost records that no games are left.
                Assert.Equal(0, p.items.OfType<SwapGameBoost>().Single().remainingGames);
                // 500 points reach the first two of the three loot tiers.
                Assert.Equal(2, evaluation.lootedItems.Count);
                Assert.All(evaluation.lootedItems, looted => Assert.Equal(result.id, looted.gameResultId));

                // A spot game gives one item of the configured tier, marked with it: A is the top tier.
                app.gameValues.spotLootType = LootType.A;
                // A spot game takes its loot tier from spotLootType rather than from score tiers.
                Assert.Equal(LootType.A, Assert.Single(LootService.CalculateLootDebrief(new com.jalvaria.core.entities.game.SpotGame(), 0)).item.lootType);
                MenuWorld.NoErrors();
            }
            finally
            {
                Menu.Stop(server);
            }
        }

        [Fact]
        public void LeavingAGameEarlyCancelsItsResultAndSwitchesTheMainMenuOnAgain()
        {
            GameServer server = Menu.StartServer();
            try
            {
                PlayerStore.PlayerData p = server.Store.NewPlayer();
                StartMenu(server, p);
                MainMenu mainMenu = MainMenu.Build();
                // Switches the menu parts off, as happens when a game starts.
                GameObject.FindGameObjectWithTag("MainMenuObject").GetComponent<MainMenuController>().SetMainMenuComponentsActiveForGames(false);
                GameResult result = Play(GameType.BlockGame, null);
                GameObject game = new GameObject("BackButton");
                game.AddComponent<BackButtonListener>().scrollingMasterLoader = game.AddComponent<ScrollingMasterLoader>();
                // One frame lets the back-button scripts start before the key is pressed.
                Headless.Frame();

                // Escape held for one frame counts as pressing back.
                Headless.SetKey(KeyCode.Escape, true);
                Headless.Frame();

                Assert.True(result.canceled);
                Assert.Contains("ScrollingMasterLoaderScene", Headless.LoadedScenes);
                Assert.True(mainMenu.scrolling.activeSelf);
                Assert.True(mainMenu.scrolling.GetComponent<BoxCollider2D>().enabled);
                Assert.True(mainMenu.ui.activeSelf);
                Assert.True(mainMenu.canvas.standardUIPanel.activeSelf);
                Assert.True(mainMenu.camera.activeSelf);
                // Leaving the game restores the canvas plane distance to 100.
                Assert.Equal(100, mainMenu.canvas.GetComponent<Canvas>().planeDistance);
                EvaluateGameAction evaluation = Assert.Single(Sent<EvaluateGameAction>(server, p));
                Assert.True(evaluation.gameResult.canceled);
                // A canceled game is evaluated with no loot at all.
                Assert.Null(evaluation.lootedItems);
                MenuWorld.NoErrors();
            }
            finally
            {
                Menu.Stop(server);
            }
        }

        /// <summary>The player's start reply applied, with the immortal object that outlives every scene.</summary>
        private static JalvariaApplication StartMenu(GameServer server, PlayerStore.PlayerData p)
        {
            Menu.Start(server.Store, p);
            // The immortal object is kept across scene loads, as it is in the app.
            UnityEngine.Object.DontDestroyOnLoad(GameObject.FindGameObjectWithTag("ImmortalMonobehaviour"));
            return ApplicationHandler.GetJalvariaApplication();
        }

        /// <summary>The actions of a type that reached the server, once nothing waits to be sent.</summary>
        private static List<T> Sent<T>(GameServer server, PlayerStore.PlayerData p)
        {
            // Both conditions must hold: no send is in progress and no action is still queued on
            // disk.
            Assert.True(Headless.RunUntil(() => !PersistencyService.nonStrictActionsSending
                && PersistencyService.LoadAllAbstractAppActionsFromHardDisk().abstractAppActions.Count == 0));
            // The server appends received actions from its own threads, so the list is read under
            // the store's lock.
            lock (server.Store) return p.receivedActions.OfType<T>().ToList();
        }

        /// <summary>The quest type the loader hands to the game request.</summary>
        private static QuestType? LoaderQuest()
        {
            // Reads the loader's private static quest field through reflection; it is null when a
            // game was started outside a quest.
            return (QuestType?)typeof(SubGameLoaderScript).GetField("questType", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>A game started from its tile and fetched as the loader does (game "game-1").</summary>
        private static GameResult Play(GameType gameType, QuestType? questType)
        {
            SubGameLoaderScript.LoadLevel(gameType, questType);
            // Each GameType name matches a game class in the same namespace as Game, so SwapGame
            // creates a SwapGame.
            GameEntity game = (GameEntity)Activator.CreateInstance(typeof(GameEntity).Assembly.GetType(typeof(GameEntity).Namespace + "." + gameType));
            game.id = "game-1";
            GameResult result = new GameResult { id = "result-1" };
            // Puts the game and its result in place as if the loader had fetched them, and returns
            // the result so tests can see its score and canceled flag once the debrief has set
            // them.
            SubGameLoaderScript.SetAppGame(new AppGame { playSpResponse = new PlaySpResponse { game = game, gameResult = result }, questType = questType });
            return result;
        }

        /// <summary>The game selection panel: its three UI tiles, each with its button images and text.</summary>
        private static GameContainerMasterUI GameSelection()
        {
            GameObject panel = new GameObject("GameSelection");
            // Unity runs a component's Awake only once its object is active, so the panel stays
            // inactive until every tile is in place.
            panel.SetActive(false);
            GameContainerMasterUI master = panel.AddComponent<GameContainerMasterUI>();
            panel.AddComponent<ReorderGameSelectionBasedOnPriorities>();
            for (int i = 0; i < 3; i++)
            {
                GameObject tileObject = MenuWorld.Child(panel, "GameContainer" + i);
                GameContainerActorUI tile = tileObject.AddComponent<GameContainerActorUI>();
                tile.changeScenesScript = tileObject.AddComponent<ChangeScenesScript>();
                tile.gameTypeIndicatorImage = MenuWorld.Child(tileObject, "GameType").AddComponent<Image>();
                tile.boostIndicatorImage = MenuWorld.Child(tileObject, "BoostIndicator").AddComponent<Image>();
                tile.boostOrShopButtonImage = MenuWorld.Child(tileObject, "BoostButton").AddComponent<Image>();
                tile.boostOrShopButtonImage.gameObject.AddComponent<Button>();
                tile.boostShopText = MenuWorld.Child(tileObject, "BoostText").AddComponent<Text>();
                master.gameContainerActors[i] = tile;
            }
            // Activating the panel runs the master and the reordering script with all three tiles
            // assigned.
            panel.SetActive(true);
            return master;
        }

        /// <summary>The main menu as it stays alive under a game: the scrolling manager with its scenes (the
        /// portal in front, showing its UI), the canvas with its standard bar, the menu camera and the
        /// MainMenuObject's controller.</summary>
        private sealed class MainMenu
        {
            public GameObject scrolling, ui, camera;
            public CanvasManager canvas;

            public static MainMenu Build()
            {
                MainMenu mainMenu = new MainMenu();
                mainMenu.canvas = MenuWorld.Canvas();
                mainMenu.canvas.gameObject.AddComponent<Canvas>();
                mainMenu.scrolling = World.Tagged("ScrollingManager");
                mainMenu.scrolling.AddComponent<BoxCollider2D>();
                ScrollingManager scrollingManager = mainMenu.scrolling.AddComponent<ScrollingManager>();
                foreach (SwipingScenes scene in Enum.GetValues(typeof(SwipingScenes)))
                {
                    // Every scene gets a manager, because scene changes and the back button look
                    // them up by enum value.
                    scrollingManager.swipingSceneManagers[scene] = new SwipingSceneManager(scene, scrollingManager, 18);
                }
                mainMenu.ui = new GameObject("PortalUI");
                scrollingManager.swipingSceneManagers[SwipingScenes.Portal].uiScene = mainMenu.ui;
                mainMenu.camera = new GameObject("MainMenuCamera");
                mainMenu.camera.AddComponent<Camera>();
                World.Tagged("MainMenuObject").AddComponent<MainMenuController>().mainMenuCamera = mainMenu.camera;
                // The boot scene keeps the main menu alive under the games.
                foreach (string tag in new[] { "MainMenuObject", "ScrollingManager", "CanvasManager", "StandardUI" })
                {
                    // These tagged objects and the camera and UI below must outlive the game and
                    // debrief scene loads.
                    UnityEngine.Object.DontDestroyOnLoad(GameObject.FindGameObjectWithTag(tag));
                }
                UnityEngine.Object.DontDestroyOnLoad(mainMenu.camera);
                UnityEngine.Object.DontDestroyOnLoad(mainMenu.ui);
                // One frame runs the start-up methods of the components just added.
                Headless.Frame();
                // The boot (job 1) is over; its loading script is not part of these jobs.
                mainMenu.scrolling.GetComponent<InitialLoadingScript>().enabled = false;
                return mainMenu;
            }
        }
    }
}
