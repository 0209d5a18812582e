/*
 * Builds a headless shop panel from ticket and boost cards and checks the purchase rules through
 * the shop's own methods. Card creates one card with its image, amount, price and sold-out
 * children. Shop adds the description object that holds the buy button, coin texts and the list of
 * cards. The panel is then opened through the canvas, after which the prices and the first
 * selection are checked. The first test follows a purchase from coins to the queued action, then a
 * refused one; the second checks price scaling and the sell-out limit.
 */
using System.Collections.Generic;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.MainMenu.Items;
using Assets.MeldeBex.Shop;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.item.boost;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Creates a card under parent, named after the item type. The object is kept inactive
        /// while the fields are filled, because Unity defers Awake and OnEnable of components on an
        /// inactive object until it is activated, so the card's script starts with every reference
        /// in place.
        /// </summary>
        private static BuyableItemScript Card(GameObject parent, Items type, string description)
        {
            GameObject go = MenuWorld.Child(parent, type.ToString());
            go.SetActive(false);
            go.AddComponent<Image>();
            go.AddComponent<Toggle>();
            BuyableItemScript card = go.AddComponent<BuyableItemScript>();
            card.itemType = type;
            card.itemName = type.ToString();
            card.itemDescription = description;
            card.itemImage = MenuWorld.Child(go, "Image").AddComponent<Image>();
            card.amountText = MenuWorld.Child(go, "Amount").AddComponent<Text>();
            card.priceText = MenuWorld.Child(go, "Price").AddComponent<Text>();
            card.soldOut = MenuWorld.Child(go, "SoldOut");
            // The sold-out marker starts hidden, so it can only be shown later by the card's own
            // logic.
            card.soldOut.SetActive(false);
            go.SetActive(true);
            return card;
        }

        /// <summary>The shop panel: its cards and the description with the buy button.</summary>
        private static BoostDescriptionScript Shop(GameObject panel, params BuyableItemScript[] cards)
        {
            GameObject go = MenuWorld.Child(panel, "BoosterDescription");
            go.tag = "BoosterDescription";
            go.AddComponent<SoundSystem>();
            BoostDescriptionScript shop = go.AddComponent<BoostDescriptionScript>();
            shop.totalCoinsText = MenuWorld.Child(go, "Coins").AddComponent<Text>();
            shop.totalCoinsAnimatedText = MenuWorld.Child(go, "CoinsAnimated");
            shop.totalCoinsAnimatedText.AddComponent<Text>();
            shop.itemName = MenuWorld.Child(go, "Name").AddComponent<Text>();
            shop.itemDescription = MenuWorld.Child(go, "Description").AddComponent<Text>();
            shop.NotEnoughMoneyAnimator = MenuWorld.Child(go, "NotEnoughMoney").AddComponent<Animator>();
            shop.buyButton = MenuWorld.Child(go, "Buy");
            shop.buyButton.AddComponent<Button>();
            // The shown item is a separate ticket card inside the description, not one of the
            // buyable cards, and it has no description text.
            shop.shownItem = Card(go, Items.Ticket, null);
            // The shop knows the cards by their game objects, in the order passed.
            shop.buyableItems = System.Array.ConvertAll(cards, c => c.gameObject);
            shop.scrollRectController = MenuWorld.Child(go, "Content").AddComponent<ScrollRectController>();
            shop.scrollRectController.scrollRect = go.AddComponent<ScrollRect>();
            return shop;
        }

        [Fact]
        public void BuyingABoostTakesItsPriceAndQueuesThePurchaseButTooFewCoinsAreRefused()
        {
            // 100 coins are exactly enough for a ticket at its base price of 100.
            var app = MenuWorld.Player(100);
            GameObject panel = MenuWorld.Panel(FullScreenPanels.Shop);
            BuyableItemScript ticketCard = Card(panel, Items.Ticket, "TicketDescription");
            BuyableItemScript swapCard = Card(panel, Items.SwapGameBoost, "SwapGameBoostDescription");
            BoostDescriptionScript shop = Shop(panel, ticketCard, swapCard);
            CanvasManager canvas = MenuWorld.Canvas(panel);
            MenuWorld.ScrollingLock(canvas);
            // The assertions that follow rely on the panel being opened through the canvas only
            // after all cards exist.
            canvas.changeUIPanel(panel);

            // The shop opens on the ticket, affordable at its base price.
            Assert.Equal("Ticket", shop.itemName.text);
            Assert.Equal("100", ticketCard.priceText.text);
            Assert.True(shop.buyButton.GetComponent<Button>().interactable);

            swapCard.ItemSelected();
            Assert.EndsWith("\nGilt für 10 Spiele.", shop.itemDescription.text);
            shop.BuyItem();
            // 100 − 30 = 70, where 30 is the price carried by the queued action below.
            Assert.Equal(70, app.player.coins);
            Assert.Equal("70", shop.totalCoinsText.text);
            Assert.Equal("1", swapCard.amountText.text);
            SwapGameBoost bought = Assert.Single(app.swapGameBoosts);
            Assert.Equal(10, bought.remainingGames);
            // The purchase is also queued as exactly one ItemBoughtAction whose item has the same
            // auid as the boost added locally.
            ItemBoughtAction queued = Assert.IsType<ItemBoughtAction>(Assert.Single(MenuWorld.QueuedActions()));
            Assert.IsType<SwapGameBoost>(queued.item);
            Assert.Equal(bought.auid, queued.item.auid);
            Assert.Equal(30, queued.item.price);
            Assert.Equal(ItemReason.BOUGHT, queued.item.reason);

            // 70 coins do not buy a ticket of 100: the button is off, and a press changes nothing.
            Headless.RunFrames(40);
            ticketCard.ItemSelected();
            Assert.False(shop.buyButton.GetComponent<Button>().interactable);
            shop.BuyItem();
            // A refused purchase starts the FlashText state of the not-enough-money animator,
            // while coins, tickets and the queue stay unchanged.
            Assert.Equal(Animator.StringToHash("FlashText"), shop.NotEnoughMoneyAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash);
            Assert.Equal(70, app.player.coins);
            Assert.Empty(app.boughtTickets);
            Assert.Single(MenuWorld.QueuedActions());
            MenuWorld.NoErrors();
        }

        [Fact]
        public void PricesFollowThePriorityAndTheTicketsBoughtAndBoostCardsSellOutAtTen()
        {
            // Two bought tickets, one of them used, make the next ticket the third, and ten rubber
            // boosts reach the sell-out limit.
            var items = new List<Item> { new Ticket { bought = true, used = true }, new Ticket { bought = true } };
            for (int i = 0; i < 10; i++)
            {
                items.Add(new RubberGameBoost());
            }
            // 1000 coins exceed every price here, so only the sold-out rule can stop the rubber
            // purchase.
            var app = MenuWorld.Player(1000, items.ToArray());
            app.gameTypePriorities.blockGamePriority = GameTypePriority.A;
            app.gameTypePriorities.swapGamePriority = GameTypePriority.B;
            GameObject panel = MenuWorld.Panel(FullScreenPanels.Shop);
            BuyableItemScript ticket = Card(panel, Items.Ticket, null);
            BuyableItemScript block = Card(panel, Items.BlockGameBoost, null);
            BuyableItemScript swap = Card(panel, Items.SwapGameBoost, null);
            BuyableItemScript rubber = Card(panel, Items.RubberGameBoost, null);
            BoostDescriptionScript shop = Shop(panel, ticket, block, swap, rubber);
            CanvasManager canvas = MenuWorld.Canvas(panel);
            MenuWorld.ScrollingLock(canvas);
            canvas.changeUIPanel(panel);

            // 100 × 1.7² for the third ticket (used ones count), 60 × 0.8 at priority A, 30 × 0.9 at B.
            Assert.Equal("289", ticket.priceText.text);
            Assert.Equal("48", block.priceText.text);
            Assert.Equal("27", swap.priceText.text);
            Assert.True(rubber.soldOut.activeSelf);

            rubber.ItemSelected();
            // A sold-out selection hides the buy button altogether instead of only disabling it,
            // and a direct BuyItem call still leaves coins and the boost count unchanged.
            Assert.False(shop.buyButton.activeSelf);
            shop.BuyItem();
            Assert.Equal(1000, app.player.coins);
            Assert.Equal(10, app.rubberGameBoosts.Count);
            MenuWorld.NoErrors();
        }
    }
}
