using System;
using System.Collections.Generic;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.GameSelection;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.MainMenu.Shop;
using Assets.MeldeBex.PushNotification;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Services;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.principal.player;
using com.jalvaria.core.entities.tweak;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>What the main menu's boot leaves for the menu jobs (12 to 16): a player applied from a
    /// start reply, the immortal object, a camera and the canvas with its standard bar and panels.</summary>
    static class MenuWorld
    {
        /// <summary>A player as a start reply leaves it, tutorials switched off and no easter egg due.</summary>
        public static JalvariaApplication Player(int coins, params Item[] items)
        {
            World.Fresh();
            ApplicationHandler.HandleStartResponse(new StartResponse
            {
                appSession = new AppSession { sessionId = "session-1" },
                player = new Player { coins = coins, lastEastereggOn = DateTime.Now },
                items = new List<Item>(items),
                tweakables = new List<Tweakable>()
            });
            JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();
            app.hideTutorial = true;
            GameObject immortal = World.Tagged("ImmortalMonobehaviour");
            immortal.AddComponent<ImmortalMonoBehaviour>();
            immortal.AddComponent<PushNotificationReceiver>();
            GameObject camera = World.Tagged("MainCamera");
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);
            return app;
        }

        /// <summary>The canvas (CanvasManager, its fade group and sounds) with the standard bar and the given
        /// full-screen panels, the standard bar shown as the active panel.</summary>
        public static CanvasManager Canvas(params GameObject[] panels)
        {
            GameObject canvas = World.Tagged("CanvasManager");
            canvas.AddComponent<CanvasGroup>();
            canvas.AddComponent<SoundSystem>();
            CanvasManager canvasManager = canvas.AddComponent<CanvasManager>();
            canvasManager.fullScreenPanels.AddRange(panels);
            canvasManager.standardUIPanel = StandardBar();
            return canvasManager;
        }

        /// <summary>The scrolling manager as panels and popups use it: only to lock and unlock scrolling (its
        /// boot and the scenes are not part of these jobs, so it does not run).</summary>
        public static ScrollingManager ScrollingLock(CanvasManager canvas)
        {
            canvas.scrollingManager = World.Tagged("ScrollingManager").AddComponent<ScrollingManager>();
            canvas.scrollingManager.canvasManager = canvas;
            canvas.scrollingManager.enabled = false;
            return canvas.scrollingManager;
        }

        /// <summary>The three-button bar of RegisterStandardUIScript's object.</summary>
        public static GameObject StandardBar()
        {
            GameObject bar = World.Tagged("StandardUI");
            bar.AddComponent<PanelPropertiesScript>();
            StandardUIManager manager = bar.AddComponent<StandardUIManager>();
            manager.leftButton = Child(bar, "LeftButton");
            manager.leftButton.AddComponent<Image>().sprite = Resources.Load<Sprite>("button_left");
            manager.middleButton = Child(bar, "MiddleButton");
            manager.middleButton.AddComponent<Image>();
            manager.middleButton.AddComponent<Button>();
            manager.rightButton = Child(bar, "RightButton");
            return bar;
        }

        /// <summary>A hidden full-screen panel as RegisterFullscreenPanelScript lists it.</summary>
        public static GameObject Panel(FullScreenPanels name, bool fullScreen = true)
        {
            GameObject panel = new GameObject(name.ToString());
            PanelPropertiesScript properties = panel.AddComponent<PanelPropertiesScript>();
            properties.panelName = name;
            properties.isFullScreen = fullScreen;
            panel.SetActive(false);
            return panel;
        }

        /// <summary>A quest map of the scene: a parent named after it, the master and its three tiles, each with
        /// its indicators, boost button and play button; shown once wired, as the scene would show it.</summary>
        public static GameContainerMasterMaps QuestMap(SwipingScenes scene)
        {
            GameObject map = new GameObject("QuestMap");
            map.SetActive(false);
            map.transform.SetParent(new GameObject(scene.ToString()).transform, false);
            GameContainerMasterMaps master = map.AddComponent<GameContainerMasterMaps>();
            master.swipingScene = scene;
            for (int i = 0; i < 3; i++)
            {
                GameObject tileObject = Child(map, "GameContainer" + i);
                GameContainerActorMaps tile = tileObject.AddComponent<GameContainerActorMaps>();
                tile.changeScenesScript = tileObject.AddComponent<ChangeScenesScript>();
                tile.gameTypeIndicatorSpriteRenderer = Child(tileObject, "GameType").AddComponent<SpriteRenderer>();
                tile.boostIndicatorSpriteRenderer = Child(tileObject, "BoostIndicator").AddComponent<SpriteRenderer>();
                tile.boostOrShopButtonSpriteRenderer = Child(tileObject, "BoostButton").AddComponent<SpriteRenderer>();
                tile.boostShopTextMesh = Child(tileObject, "BoostText").AddComponent<TextMesh>();
                tile.playButton = Child(tileObject, "PlayButton");
                tile.playButton.AddComponent<BoxCollider2D>();
                tile.playButton.AddComponent<PlayButton>();
                master.gameContainerActors[i] = tile;
            }
            map.SetActive(true);
            return master;
        }

        /// <summary>A form field or button of a script: its own object with the component.</summary>
        public static T Field<T>(string name) where T : Component
        {
            return new GameObject(name).AddComponent<T>();
        }

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        public static void NoErrors()
        {
            Assert.True(Headless.Errors.Count == 0, string.Join("\n", Headless.Errors));
        }

        /// <summary>The actions queued on disk, once the attempt to send them (no server here) is over.</summary>
        public static List<AbstractAppAction> QueuedActions()
        {
            Assert.True(Headless.RunUntil(() => !PersistencyService.nonStrictActionsSending));
            return PersistencyService.LoadAllAbstractAppActionsFromHardDisk().abstractAppActions;
        }
    }
}
