using System;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.GUI.UIElements.Portal;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Utils;
using Server;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>The engine rules that the scripts rest on, seen through the scripts themselves.</summary>
    public class EngineRulesTests
    {
        // The scrolling manager that the canvas and the buttons look up by tag. Its own start (the
        // whole app start) is kept from running: only its fields and locks are used here.
        private static ScrollingManager Scroller()
        {
            ScrollingManager scroller = World.Tagged("ScrollingManager").AddComponent<ScrollingManager>();
            scroller.enabled = false;
            return scroller;
        }

        // The canvas that DisplayFullscreenDialogues and the buttons find by tag, with its full-screen panels.
        private static CanvasManager Canvas(params GameObject[] panels)
        {
            GameObject go = World.Tagged("CanvasManager");
            // SoundSystem and CanvasGroup go on before CanvasManager, so they are already on the
            // object when the CanvasManager is added and receives its first messages.
            go.AddComponent<SoundSystem>();
            go.AddComponent<CanvasGroup>();
            CanvasManager canvas = go.AddComponent<CanvasManager>();
            canvas.fullScreenPanels.AddRange(panels);
            return canvas;
        }

        private static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            // Parenting the child to the popup means that deactivating the popup also makes the
            // child inactive in the hierarchy.
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        [Fact]
        public void ARequestRunsOnTheImmortalObjectAndOutlivesThePopupThatSentIt()
        {
            World.Fresh();
            // Port 0 lets the server take any free port, and BaseAddress reports the port it
            // actually got.
            GameServer server = new GameServer(0).Start();
            // The previous value is kept so the finally block can restore it.
            string address = Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS");
            try
            {
                Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", server.BaseAddress);
                // Gives the application a session that the store knows, so the login's requests
                // are not turned away with 401.
                ApplicationHandler.GetJalvariaApplication().sessionId = server.Store.OpenSession(server.Store.NewPlayer());
                World.Tagged("ImmortalMonobehaviour").AddComponent<ImmortalMonoBehaviour>();
                Scroller();
                GameObject loading = MenuWorld.Panel(FullScreenPanels.LoadingDialogue, false);
                Canvas(loading);
                GameObject popup = new GameObject("LoginPopup");
                LoginScript login = popup.AddComponent<LoginScript>();
                login.emailField = Child<InputField>(popup, "Email");
                login.passwordField = Child<InputField>(popup, "Password");
                login.errorField = Child<Text>(popup, "Error");
                login.emailField.text = "nobody@example.org";
                login.passwordField.text = "secret1";
                // Runs one frame so the added scripts get their start messages before the button
                // is pressed.
                Headless.Frame();

                login.LoginButtonPressed();
                Assert.True(loading.activeSelf);
                // The popup is closed while the salt request is out (as changeUIPanel does): a
                // coroutine on its own object would stop here.
                popup.SetActive(false);

                // The store holds no player with that email, so the login is refused, and the
                // script shows the localized wrong-credentials text once the reply arrives.
                Assert.True(Headless.RunUntil(() => login.errorField.text != ""));
                Assert.Equal(TextUtils.LoadStringFromId("usernameOrPswWrong"), login.errorField.text);
                // The loading dialogue that the button press opened is closed again when the reply
                // is handled.
                Assert.False(loading.activeSelf);
                Assert.Empty(Headless.Errors);
            }
            finally
            {
                server.Stop();
                Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", address);
            }
        }

        [Fact]
        public void AButtonsPrivateBaseClassMouseUpOpensItsPopupOnlyWhenAllowedAndHit()
        {
            World.Fresh();
            World.Tagged("MainCamera").AddComponent<Camera>();
            ScrollingManager scroller = Scroller();
            GameObject retry = MenuWorld.Panel(FullScreenPanels.RetryDialogue, false);
            CanvasManager canvas = Canvas(retry);
            scroller.canvasManager = canvas;
            GameObject faq = new GameObject("FAQ");
            GameObject terms = new GameObject("Terms");
            faq.SetActive(false);
            terms.SetActive(false);
            SwipingSceneManager portal = new SwipingSceneManager(SwipingScenes.Portal, scroller, 18);
            portal.scenePopups[ScenePopups.FAQ] = faq;
            portal.scenePopups[ScenePopups.Terms] = terms;
            scroller.swipingSceneManagers[SwipingScenes.Portal] = portal;
            // The collider comes first: the button caches it in Awake.
            GameObject faqButton = new GameObject("FAQButton");
            faqButton.AddComponent<BoxCollider2D>();
            faqButton.AddComponent<FAQScript>();
            GameObject termsButton = new GameObject("TermsButton");
            termsButton.transform.position = new Vector3(3, 0, 0);
            termsButton.AddComponent<BoxCollider2D>();
            termsButton.AddComponent<TermsScript>();
            Headless.Frame();

            // Until the navigation tutorial allows it, a click does nothing.
            Release(faqButton, 0);
            Assert.False(faq.activeSelf);

            ApplicationHandler.GetJalvariaApplication().hideTutorial = true;
            // Behind an open full-screen dialogue, a click does nothing.
            retry.SetActive(true);
            Release(faqButton, 0);
            Assert.False(faq.activeSelf);
            retry.SetActive(false);

            // Released off the button: nothing.
            Release(faqButton, 1.5f);
            Assert.False(faq.activeSelf);

            Release(faqButton, 0);
            Assert.True(faq.activeSelf);
            // The static flag and activeUIPanel show that the popup went through the canvas, not
            // just SetActive.
            Assert.True(CanvasManager.isCurrentPanelFullscreen);
            Assert.Same(faq, canvas.activeUIPanel);

            // No popup opens over another.
            Release(termsButton, 3);
            Assert.False(terms.activeSelf);
            Assert.Empty(Headless.Errors);
        }

        // The mouse released over world point (x, 0) of the main camera at the origin.
        private static void Release(GameObject button, float x)
        {
            // This inverts Camera.ScreenToWorldPoint for a camera at the origin, where one world
            // unit is Screen.height / (2 * orthographicSize) pixels.
            Input.mousePosition = new Vector3(Screen.width / 2f + x * Screen.height / (2f * Camera.main.orthographicSize), Screen.height / 2f, 0);
            Headless.Send(button, "OnMouseUp");
        }

        [Fact]
        public void TheBackKeyWaitsWhileADebriefExistsAndWorksOnceItIsDestroyed()
        {
            World.Fresh();
            Scroller();
            GameObject settings = MenuWorld.Panel(FullScreenPanels.Settings, false);
            GameObject standard = MenuWorld.Panel(FullScreenPanels.Unknown, false);
            CanvasManager canvas = Canvas(settings);
            canvas.standardUIPanel = standard;
            Headless.Frame();
            canvas.changeUIPanel(settings);
            // While this object exists, the back key leaves the settings panel open.
            GameObject debrief = new GameObject("Debrief");

            PressBack();
            Assert.True(settings.activeSelf);
            Assert.Same(settings, canvas.activeUIPanel);

            UnityEngine.Object.Destroy(debrief);
            // Destroy takes effect at the end of a frame, so a frame must run before the back key
            // can see that the debrief is gone.
            Headless.Frame();
            PressBack();
            Assert.False(settings.activeSelf);
            Assert.True(standard.activeSelf);
            Assert.Empty(Headless.Errors);
        }

        private static void PressBack()
        {
            // The key is held for one frame and then released for one frame, so the scripts see a
            // single press, and the key is up again before the next assertion.
            Headless.SetKey(KeyCode.Escape, true);
            Headless.Frame();
            Headless.SetKey(KeyCode.Escape, false);
            Headless.Frame();
        }
    }
}
