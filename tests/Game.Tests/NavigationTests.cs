/*
 * Drives the main menu's swipe navigation headlessly. The test sets up a player, a canvas and a
 * ScrollingManager, calls LoadData directly, then steps frames while replacing the scenes that
 * scripts load with built objects. Frames runs BuildLoadedScenes on both sides of each
 * Headless.Frame, so a scene loaded during a frame, or by a call made between frames, has its
 * registering objects before any script looks for them. The first test goes through a swipe, a
 * jump button, a panel and the back key in order, and each step depends on the state the previous
 * one left. The second test checks that a single SwipingSceneManager switches an inactive
 * background back on.
 */
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.PushNotification;
using UnityEngine;

namespace Game.Tests
{
    public class NavigationTests
    {
        // Scenes are not written: once a script loads one, the objects of it that the scripts look up
        // are built here, registering themselves as the scene's own scripts do in Awake.
        private int built;

        /// <summary>
        /// Handles only the scenes loaded since the last call, using built as an index into
        /// Headless.LoadedScenes, so each loaded scene gets its objects once however often this
        /// runs.
        /// </summary>
        private void BuildLoadedScenes()
        {
            while (built < Headless.LoadedScenes.Count)
            {
                string name = Headless.LoadedScenes[built++];
                SwipingScenes scene;
                // A name ending in Background, such as PortalBackground, has its ten-letter suffix
                // cut to give Portal; if that parses as a SwipingScenes value it gets a background
                // object with a SoundSystem and a matching UI object. Any other name that parses
                // directly gets a Blurred object, and names matching neither are skipped.
                if (name.EndsWith("Background") && System.Enum.TryParse(name.Substring(0, name.Length - 10), out scene))
                {
                    Register<RegisterBackgroundSceneScript>(name, s => s.scene = scene).AddComponent<SoundSystem>();
                    Register<RegisterUISceneScript>(name + "UI", s => s.scene = scene);
                }
                else if (System.Enum.TryParse(name, out scene))
                {
                    Register<RegisterBlurredSceneScript>(name + "Blurred", s => s.scene = scene);
                }
            }
        }

        /// <summary>
        /// Builds the object inactive so that the component's Awake only runs on SetActive(true),
        /// after set has filled in the scene; on an active object Awake would run before scene is
        /// set.
        /// </summary>
        private static GameObject Register<T>(string name, System.Action<T> set) where T : MonoBehaviour
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            set(go.AddComponent<T>());
            go.SetActive(true);
            return go;
        }

        private void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                // Scenes loaded between frames, such as by the direct LoadData call, are built
                // before the frame; those loaded during it are built right after, ready for the
                // next frame.
                BuildLoadedScenes();
                Headless.Frame();
                BuildLoadedScenes();
            }
        }

        private static SwipingScenes ShownScene()
        {
            // Reads the scene the standard UI bar reports, checked next to activeSwipingScene so
            // the scroller and the bar are both tested.
            return GameObject.FindGameObjectWithTag("StandardUI").GetComponent<StandardUIManager>().GetActiveScene();
        }

        [Fact]
        public void SwipeJumpOpenAPanelAndGoBackWithTheBackKey()
        {
            MenuWorld.Player(100);
            GameObject gameSelection = MenuWorld.Panel(FullScreenPanels.GameSelection);
            CanvasManager canvas = MenuWorld.Canvas(gameSelection);
            World.Tagged("FullscreenDialogues").AddComponent<AppDownloadPushNotificationListener>();
            GameObject menu = World.Tagged("ScrollingManager");
            menu.AddComponent<BoxCollider2D>();
            ScrollingManager scrolling = menu.AddComponent<ScrollingManager>();
            // One frame runs first, while the loading script is still enabled.
            Headless.Frame();
            // The boot (job 1) ends by calling LoadData; its loading script is not part of this job.
            menu.GetComponent<InitialLoadingScript>().enabled = false;
            scrolling.LoadData();
            Frames(5);

            Assert.True(scrolling.scrollingMasterLoadingFinished);
            // After loading, Portal is active with its neighbour Lottery loaded, while FunPark,
            // further round the ring, is not loaded yet.
            Assert.Equal(SwipingScenes.Portal, scrolling.activeSwipingScene);
            Assert.Equal(SwipingScenes.Portal, ShownScene());
            Assert.Contains("PortalBackground", Headless.LoadedScenes);
            Assert.Contains("LotteryBackground", Headless.LoadedScenes);
            Assert.DoesNotContain("FunParkBackground", Headless.LoadedScenes);

            // Swipe left by more than a scene width: the ring moves on to House and loads its right neighbour.
            Input.mousePosition = new Vector3(800, 500, 0);
            // The drag goes from x 800 to x 150, 650 pixels to the left, sent as the mouse events
            // the menu object would receive.
            Headless.Send(menu, "OnMouseDown");
            Input.mousePosition = new Vector3(150, 500, 0);
            Headless.Send(menu, "OnMouseDrag");
            Headless.Send(menu, "OnMouseUp");
            // Ninety frames give the scroll time to settle, so House sits at x 0 and Lottery, now
            // two scenes away, has no background scene.
            Frames(90);
            Assert.Equal(SwipingScenes.House, scrolling.activeSwipingScene);
            Assert.Equal(SwipingScenes.House, ShownScene());
            Assert.Contains("FunParkBackground", Headless.LoadedScenes);
            Assert.Equal(0f, scrolling.swipingSceneManagers[SwipingScenes.House].GetXPosition(), 2);
            Assert.Null(scrolling.swipingSceneManagers[SwipingScenes.Lottery].backgroundScene);

            // A jump button goes straight to the lottery.
            ButtonScrollToScript jump = new GameObject("ToLottery").AddComponent<ButtonScrollToScript>();
            jump.scene = SwipingScenes.Lottery;
            jump.scrollToscene();
            // Thirty frames are enough for the jump to finish and the bar to report Lottery.
            Frames(30);
            Assert.Equal(SwipingScenes.Lottery, ShownScene());

            // The left button opens the game selection over the bar; the back key returns to the bar.
            canvas.standardUIPanel.GetComponent<StandardUIManager>().leftButton.AddComponent<LeftButtonActor>().LeftButtonClicked();
            Assert.True(gameSelection.activeSelf);
            Assert.False(canvas.standardUIPanel.activeSelf);
            // Escape is held for one frame and released in the next, so the back key is seen as
            // pressed once.
            Headless.SetKey(KeyCode.Escape, true);
            Frames(1);
            Headless.SetKey(KeyCode.Escape, false);
            Frames(1);
            Assert.False(gameSelection.activeSelf);
            Assert.True(canvas.standardUIPanel.activeSelf);

            // With no panel open the back key closes the app on Android.
            Application.platform = RuntimePlatform.Android;
            Headless.SetKey(KeyCode.Escape, true);
            Frames(1);
            Headless.SetKey(KeyCode.Escape, false);
            Frames(1);
            Assert.True(Headless.QuitCalled);
            MenuWorld.NoErrors();
        }

        [Fact]
        public void ABackgroundWithoutSoundOrUILayerIsSwitchedOnAndShownAgain()
        {
            MenuWorld.Player(0);
            ScrollingManager scrolling = MenuWorld.ScrollingLock(MenuWorld.Canvas());
            // A SwipingSceneManager built on its own, with plain objects for its blurred and
            // background scenes and neither a SoundSystem nor a UI scene.
            SwipingSceneManager scene = new SwipingSceneManager(SwipingScenes.FunPark, scrolling, 18);
            scene.blurredScene = new GameObject("FunParkBlurred");
            scene.backgroundScene = new GameObject("FunParkBackground");
            scene.backgroundScene.SetActive(false);
            // Sound is switched on and off with none of the objects it would act on, and must log
            // no errors before LoadScene runs.
            scene.ActivateSound();
            scene.DeactivateSound();
            scene.LoadScene();
            Assert.True(scene.backgroundScene.activeSelf);
            Assert.False(scene.blurredScene.activeSelf);
            MenuWorld.NoErrors();
        }
    }
}
