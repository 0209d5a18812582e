/*
 * Drives the full-screen dialogues and the buttons behind them without a display. MenuWorld builds
 * the player, the dialogue panels and the canvas. The test adds a portal scene manager with FAQ
 * and Terms popups, and taps world buttons by sending OnMouseUp through Headless.
 * DisplayFullscreenDialogues shows one dialogue at a time, and world buttons under an open
 * dialogue ignore taps. The order of steps matters: the retry dialogue is shown before its OK
 * action is bound, and FAQ is tapped again only after HideFullScreenDialogue. The test ends with
 * the debrief's website button, which reads the banner of the game set on SubGameLoaderScript.
 */
using Assets.AppEntities;
using Assets.MeldeBex.Debrief;
using Assets.MeldeBex.Games;
using Assets.MeldeBex.GUI.UIElements.Portal;
using Assets.MeldeBex.GUI.UIElements.UpdateDialogue;
using Assets.MeldeBex.MainMenu;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.principal.customer;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    public class DialogueTests
    {
        // A button at the middle of the screen (where the camera looks), as the popups' world buttons are.
        private static T WorldButton<T>(string name) where T : MonoBehaviour
        {
            // The collider gives the tap something to hit, and AddComponent returns the script so
            // the caller can call its dismiss methods.
            GameObject go = new GameObject(name);
            go.AddComponent<BoxCollider2D>();
            return go.AddComponent<T>();
        }

        [Fact]
        public void DialoguesBlockTheButtonsBehindThemAndTheButtonsOpenPopupsAndPages()
        {
            MenuWorld.Player(0);
            GameObject retry = MenuWorld.Panel(FullScreenPanels.RetryDialogue);
            Button retryButton = MenuWorld.Child(retry, "Ok").AddComponent<Button>();
            GameObject update = MenuWorld.Panel(FullScreenPanels.UpdateDialogue);
            CanvasManager canvas = MenuWorld.Canvas(retry, update);
            ScrollingManager scrolling = MenuWorld.ScrollingLock(canvas);
            SwipingSceneManager portal = new SwipingSceneManager(SwipingScenes.Portal, scrolling, 18);
            // The popups are looked up through the portal's manager, so it must be registered
            // under Portal on the scrolling manager.
            scrolling.swipingSceneManagers[SwipingScenes.Portal] = portal;
            GameObject faqPopup = new GameObject("FAQ");
            GameObject termsPopup = new GameObject("Terms");
            // Both popups start hidden, so being active later can only come from their buttons.
            faqPopup.SetActive(false);
            termsPopup.SetActive(false);
            portal.scenePopups[ScenePopups.FAQ] = faqPopup;
            portal.scenePopups[ScenePopups.Terms] = termsPopup;
            FAQScript faq = WorldButton<FAQScript>("FAQButton");
            TermsScript terms = WorldButton<TermsScript>("TermsButton");
            // The pointer sits at the screen centre, where the world buttons are placed.
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

            // A retry dialogue, its OK button bound, then an update dialogue replacing it.
            int retried = 0;
            DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.RetryDialogue);
            // AddOkButtonAction binds to the dialogue that is showing, so it has to come after
            // ShowFullScreenDialogue.
            DisplayFullscreenDialogues.AddOkButtonAction(() => retried++);
            Assert.True(retry.activeSelf);
            retryButton.onClick.Invoke();
            Assert.Equal(1, retried);
            // Showing the update dialogue hides the retry dialogue, because only one full-screen
            // dialogue is open at a time.
            DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.UpdateDialogue);
            Assert.False(retry.activeSelf);
            Assert.True(update.activeSelf);

            // Behind an open dialogue the FAQ button does nothing; the update button opens the store page.
            Headless.Send(faq.gameObject, "OnMouseUp");
            // The update dialogue is still open, so the tap on FAQ leaves its popup closed.
            Assert.False(faqPopup.activeSelf);
            update.AddComponent<UpdateDialogueButtonScript>().UpdateClicked();
            // Headless records every opened URL; Single means the update button opened exactly
            // one, a store details link.
            Assert.StartsWith("market://details?id=", Assert.Single(Headless.OpenedUrls));
            DisplayFullscreenDialogues.HideFullScreenDialogue();
            Assert.False(update.activeSelf);

            // FAQ opens as a full-screen popup; closing it brings the bar back; then terms likewise.
            Headless.Send(faq.gameObject, "OnMouseUp");
            Assert.True(faqPopup.activeSelf);
            // The FAQ popup counts as a full-screen panel while it is open.
            Assert.True(CanvasManager.isCurrentPanelFullscreen);
            faq.DismissFAQ();
            Assert.False(faqPopup.activeSelf);
            // Dismissing FAQ switches the standard UI bar back on.
            Assert.True(canvas.standardUIPanel.activeSelf);
            Headless.Send(terms.gameObject, "OnMouseUp");
            Assert.True(termsPopup.activeSelf);
            terms.DismissTerms();
            Assert.False(termsPopup.activeSelf);

            // The website button of the debrief opens the advertiser's page of the game just played.
            World.Tagged("LandscapeCanvas").AddComponent<SoundSystem>();
            // The website button takes its URL from the banner of the game held by
            // SubGameLoaderScript.
            SubGameLoaderScript.SetAppGame(new AppGame
            {
                playSpResponse = new PlaySpResponse
                {
                    game = new SwapGame { gameMediaTargeting = new GameMediaTargeting { banner = new Banner { bannerUrl = "http://127.0.0.1/brand" } } }
                }
            });
            Headless.Send(new GameObject("Website").AddComponent<WebSiteButton>().gameObject, "OnMouseUp");
            // Index 1, because the store link from the update button is entry 0.
            Assert.Equal("http://127.0.0.1/brand", Headless.OpenedUrls[1]);
            // Fails if anything was logged as an error during the flow.
            MenuWorld.NoErrors();
        }
    }
}
