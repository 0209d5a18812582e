/*
 * Plays the lottery screen against a local GameServer that serves the prize images. The controller
 * opens in automatic or manual mode and fills its grid with one draggable per ticket. A ticket
 * dropped on the glass is spent, the bought ticket first, and the spend is queued with the lottery
 * date. The prize controller then loads the prize-tile scene, shows one tile per prize and fills
 * the detail view when a tile is tapped. The server is stopped in finally, so a failing assertion
 * does not leave it running for the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeBex.MainMenu.Lottery;
using com.jalvaria.core.dto.app;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.entities.item;
using Server;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Tests
{
    public class LotteryTests
    {
        /// <summary>
        /// Makes a pointer event at a screen position, bound to the current EventSystem as the
        /// ticket handlers expect.
        /// </summary>
        private static PointerEventData At(float x, float y)
        {
            return new PointerEventData(EventSystem.current) { position = new Vector2(x, y) };
        }

        /// <summary>
        /// Begin, drag and end are all sent at the same point, so only the drop position decides
        /// whether the ticket goes back to the grid or is spent.
        /// </summary>
        private static void Drag(DraggableTicket ticket, PointerEventData to)
        {
            ticket.OnBeginDrag(to);
            ticket.OnDrag(to);
            ticket.OnEndDrag(to);
        }

        [Fact]
        public void TicketsDraggedIntoTheGlassAreSpentInEitherModeAndThePrizesAreShown()
        {
            GameServer server = new GameServer(0).Start();
            try
            {
                var lotteryDate = new DateTime(2030, 1, 31);
                // One looted ticket and one bought ticket. The order in which they are spent is
                // what the drags below check.
                var app = MenuWorld.Player(0, new Ticket { auid = "looted-1" }, new Ticket { auid = "bought-1", bought = true });
                app.prizeResponse = new PrizeResponse
                {
                    lotteryExpectedOn = lotteryDate,
                    appPrizes = new List<AppPrize>
                    {
                        new AppPrize
                        {
                            // The image URLs point at the running server, so the preview and the
                            // full image can actually download while RunUntil waits.
                            prizeInfo = new PrizeInfo { name = "Phone", company = "Acme", hint = "Ships in a week",
                                previewImageUrl = server.BaseAddress + "media/prize/1-preview.png", imageUrl = server.BaseAddress + "media/prize/1.png" },
                            prizes = new List<Prize> { new Prize { amount = 2, type = "Voucher" } }
                        }
                    }
                };
                MenuWorld.ScrollingLock(MenuWorld.Canvas());
                GameObject glass = World.Tagged("LotteryGlass");
                glass.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("lottery_glass");
                // The glass is placed and scaled so that a drop at the screen centre lands on it
                // and a drop at the screen origin does not, which the two drags below rely on.
                glass.transform.position = new Vector3(50, 50, 0);
                glass.transform.localScale = new Vector3(500, 500, 1);

                // The lottery scene's controller with its two panels and the ticket grid.
                GameObject lottery = new GameObject("Lottery");
                // The object stays inactive until every field is assigned, because Unity calls
                // Awake and OnEnable only once it is activated.
                lottery.SetActive(false);
                lottery.AddComponent<SoundSystem>();
                LotteryAutomationController controller = lottery.AddComponent<LotteryAutomationController>();
                controller.automaticGO = MenuWorld.Child(lottery, "Automatic");
                controller.manualGO = MenuWorld.Child(lottery, "Manual");
                controller.ticketGridLayoutGroup = MenuWorld.Child(controller.manualGO, "Grid").AddComponent<GridLayoutGroup>();
                controller.usedTicketsText = MenuWorld.Child(lottery, "UsedTickets").AddComponent<Text>();
                controller.ticketForGrid = Resources.Load<GameObject>("TicketForGrid");
                // DraggableTicket goes onto the loaded prefab, so every grid copy that the
                // controller makes from it carries the handler.
                controller.ticketForGrid.AddComponent<DraggableTicket>();
                lottery.SetActive(true);

                // The player's manual flag is unset, so the automatic panel shows and the manual
                // one is hidden.
                Assert.True(controller.automaticGO.activeSelf);
                Assert.False(controller.manualGO.activeSelf);
                // includeInactive is true because the grid sits under the manual panel, which is
                // hidden at this point.
                DraggableTicket[] tickets = controller.ticketGridLayoutGroup.GetComponentsInChildren<DraggableTicket>(true);
                Assert.Equal(2, tickets.Length);
                Assert.Equal("Eingesetzte Lose: 0", controller.usedTicketsText.text);

                // Switching to manual mode is kept and queued; the grid is filled anew.
                controller.switchMode(true);
                Assert.True(controller.manualGO.activeSelf);
                Assert.True(app.player.manualLotteryMode);
                Assert.True(Assert.IsType<LotteryModeChangeAction>(Assert.Single(MenuWorld.QueuedActions())).manual);
                tickets = controller.ticketGridLayoutGroup.GetComponentsInChildren<DraggableTicket>(true);
                Assert.Equal(2, tickets.Length);

                // A ticket dropped beside the glass goes back into the grid; one dropped into it spends the
                // bought ticket first.
                Drag(tickets[0], At(0, 0));
                // The ticket dropped beside the glass is parented back to the grid.
                Assert.Same(controller.ticketGridLayoutGroup.transform, tickets[0].transform.parent);
                Drag(tickets[0], At(Screen.width / 2f, Screen.height / 2f));
                // The bought ticket is spent first. The looted ticket stays unused, and the shown
                // count goes from 0 to 1.
                Assert.True(app.boughtTickets[0].used);
                Assert.False(app.lootedTickets[0].used);
                Assert.Equal("Eingesetzte Lose: 1", controller.usedTicketsText.text);
                SpendTicketAction spent = MenuWorld.QueuedActions().OfType<SpendTicketAction>().Single();
                Assert.Equal("bought-1", spent.ticketAuid);
                Assert.Equal(lotteryDate, spent.lotteryDate);
                // Unity's overloaded == reports a destroyed object as null, so this asserts that
                // the spent ticket's object was destroyed.
                Assert.True(tickets[0] == null);

                // A ticket still shown after a start reply marked the last one used spends nothing.
                app.lootedTickets[0].used = true;
                Drag(tickets[1], At(Screen.width / 2f, Screen.height / 2f));
                // There is still exactly one spend action, and it still names bought-1, so the
                // second drop queued nothing.
                Assert.Equal("bought-1", MenuWorld.QueuedActions().OfType<SpendTicketAction>().Single().ticketAuid);

                // The prizes: one tile per prize from the "PrizeItems" scene, its preview loaded; a tap shows it.
                GameObject panel = new GameObject("PrizePanel");
                GameObject prizes = new GameObject("Prizes");
                // The prize controller is built inactive for the same reason as the lottery
                // controller: all its fields must be set before it wakes.
                prizes.SetActive(false);
                PrizeImageController prizeController = prizes.AddComponent<PrizeImageController>();
                prizeController.panel = panel;
                prizeController.dateOfRaffle = MenuWorld.Child(prizes, "Date").AddComponent<Text>();
                prizeController.prizeHeaderPortrait = MenuWorld.Child(prizes, "HeaderP").AddComponent<Text>();
                prizeController.prizeHeaderLandscape = MenuWorld.Child(prizes, "HeaderL").AddComponent<Text>();
                prizeController.prizeDescriptionPortrait = MenuWorld.Child(prizes, "HintP").AddComponent<Text>();
                prizeController.prizeDescriptionLandscape = MenuWorld.Child(prizes, "HintL").AddComponent<Text>();
                prizeController.prizeImagePortrait = MenuWorld.Child(prizes, "ImageP").AddComponent<Image>();
                prizeController.prizeImageLandscape = MenuWorld.Child(prizes, "ImageL").AddComponent<Image>();
                prizeController.prizePanelManager = MenuWorld.Child(prizes, "PrizePanelManager");
                AutoOrientationSwitchScript orientation = prizeController.prizePanelManager.AddComponent<AutoOrientationSwitchScript>();
                orientation.prizeDescriptionPortrait = MenuWorld.Child(prizes, "DescriptionP");
                orientation.prizeDescriptionLandscape = MenuWorld.Child(prizes, "DescriptionL");
                prizeController.prizesTicketsContentGrid = MenuWorld.Child(prizes, "Grid");
                prizeController.prizesTicketsContentGrid.AddComponent<Image>();
                prizeController.prizesTicketsContentGrid.AddComponent<AutoSwitchBackgroundImageScript>();
                prizes.SetActive(true);
                // Activating the controller loads the PrizeItems scene, which is the most recent
                // entry in the loaded-scene list.
                Assert.Equal("PrizeItems", Headless.LoadedScenes.Last());
                // The lottery date from the prize response is shown in day.month.year form.
                Assert.Equal("31.01.2030", prizeController.dateOfRaffle.text);
                var tiles = new List<LotteryPrizeImageScript>();
                // Three tagged PrizeItem objects are offered for the loaded scene. With one prize
                // in the response, only one of them ends up under the panel.
                for (int i = 0; i < 3; i++)
                {
                    GameObject tile = World.Tagged("PrizeItem");
                    tile.AddComponent<Button>();
                    LotteryPrizeImageScript script = tile.AddComponent<LotteryPrizeImageScript>();
                    script.prizeImage = MenuWorld.Child(tile, "Image").AddComponent<Image>();
                    script.itemMarker = MenuWorld.Child(tile, "Marker").AddComponent<Image>();
                    tiles.Add(script);
                }
                LotteryPrizeImageScript first = tiles[0];
                // Waits for the preview download from the local server to become the tile's
                // override sprite.
                Assert.True(Headless.RunUntil(() => first.prizeImage.overrideSprite != null));
                Assert.Single(panel.GetComponentsInChildren<LotteryPrizeImageScript>());

                // The tap marks the tile. The header joins the prize amount and an x, the company,
                // the prize type and the name, and the hint becomes the description.
                first.GetComponent<Button>().onClick.Invoke();
                Assert.True(first.itemMarker.enabled);
                Assert.Equal("2x Acme Voucher Phone", prizeController.prizeHeaderPortrait.text);
                Assert.Equal("Ships in a week", prizeController.prizeDescriptionLandscape.text);
                // The full image downloads separately from the preview, so the test waits for it
                // again.
                Assert.True(Headless.RunUntil(() => prizeController.prizeImagePortrait.overrideSprite != null));

                // With no prizes the tiles' scene is loaded once and no more.
                app.prizeResponse = new PrizeResponse { appPrizes = new List<AppPrize>() };
                int loads = Headless.LoadedScenes.Count;
                new GameObject("NoPrizes").AddComponent<PrizeImageController>().panel = panel;
                // Five frames give a repeated load the chance to appear, so the count of exactly
                // one more proves that the scene loads only once.
                Headless.RunFrames(5);
                Assert.Equal(loads + 1, Headless.LoadedScenes.Count);
                MenuWorld.NoErrors();
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
