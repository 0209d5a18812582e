/*
 * Checks the game-selection panel and the saving of quest-map tiles through the menu's own
 * components. The first test builds three tiles under a panel and switches the canvas to that
 * panel so the panel's scripts run. It then reads the tile order, the tile texts and what each
 * tile's button does: it activates an owned boost, or it opens the shop on a boost the player can
 * afford. The second test builds a quest map, resets the application and reloads it from disk, so
 * the entry it checks must have been written out rather than held in memory. Both tests end by
 * asserting that nothing was logged as an error.
 */
using System.Linq;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.GameSelection;
using Assets.MeldeBex.GUI.Quest;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.MainMenu.Shop;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.item.boost;
using com.jalvaria.core.entities.quest;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    public class GameSelectionTests
    {
        /// <summary>
        /// Builds one tile in the shape the actor reads: a child named by index, holding the
        /// scene-change script and the actor, with each indicator image, the text and the button
        /// image on named sub-children. The Button sits on the button image's own object, which is
        /// where the first test later reads interactable.
        /// </summary>
        private static GameContainerActorUI Tile(GameObject panel, int i)
        {
            GameObject tile = MenuWorld.Child(panel, "Tile" + i);
            tile.AddComponent<ChangeScenesScript>();
            GameContainerActorUI actor = tile.AddComponent<GameContainerActorUI>();
            // The scene-change script was added to the same object just above, so GetComponent
            // finds it and the actor's reference is never null.
            actor.changeScenesScript = tile.GetComponent<ChangeScenesScript>();
            actor.gameTypeIndicatorImage = MenuWorld.Child(tile, "GameType").AddComponent<Image>();
            actor.boostIndicatorImage = MenuWorld.Child(tile, "BoostIndicator").AddComponent<Image>();
            actor.boostShopText = MenuWorld.Child(tile, "Text").AddComponent<Text>();
            actor.boostOrShopButtonImage = MenuWorld.Child(tile, "BoostShopButton").AddComponent<Image>();
            actor.boostOrShopButtonImage.gameObject.AddComponent<Button>();
            return actor;
        }

        [Fact]
        public void TilesAreOrderedByPriorityAndTheirButtonActivatesAnOwnedBoostOrOpensTheShop()
        {
            // The player owns exactly one block boost, block-1, which the third tile activates
            // below.
            var app = MenuWorld.Player(100, new BlockGameBoost { auid = "block-1" });
            // Only find-differences is raised, to priority A, so its tile is expected first while
            // the other two keep the order asserted below.
            app.gameTypePriorities.findDifferenceGamePriority = GameTypePriority.A;
            // The shop panel goes into the canvas, so the canvas can switch to it when an
            // affordable boost is pressed.
            GameObject shop = MenuWorld.Panel(FullScreenPanels.Shop);
            CanvasManager canvas = MenuWorld.Canvas(shop);
            MenuWorld.ScrollingLock(canvas);

            GameObject panel = MenuWorld.Panel(FullScreenPanels.GameSelection);
            GameContainerMasterUI master = panel.AddComponent<GameContainerMasterUI>();
            panel.AddComponent<ReorderGameSelectionBasedOnPriorities>();
            master.gameContainerActors = new GameContainerActor[] { Tile(panel, 0), Tile(panel, 1), Tile(panel, 2) };
            // Switching the canvas to the panel is what gives the reorder script and the master
            // their turn, and every assertion below depends on that.
            canvas.changeUIPanel(panel);

            // The tiles are read back from the master's array in array order and compared with the
            // expected game types at indices 0 to 2.
            GameContainerActorUI[] tiles = master.gameContainerActors.Cast<GameContainerActorUI>().ToArray();
            Assert.Equal(new[] { GameType.FindDifferencesGame, GameType.OneHandedBanditGame, GameType.BlockGame },
                tiles.Select(t => t.GetGameType()).ToArray());
            // The first tile has no owned boost and shows a number. The third tile owns its boost
            // and shows the use label instead.
            Assert.Equal("8", tiles[0].boostShopText.text);
            Assert.Equal("Boost benutzen", tiles[2].boostShopText.text);

            // The owned block boost is activated: it leaves the inventory, runs for the configured games
            // and the activation is queued for the server.
            tiles[2].BoostShopButtonPressed();
            // Assert.Single both checks that exactly one boost is active and returns it for the
            // field checks.
            Boost active = Assert.Single(app.activeBoosts);
            Assert.Equal("block-1", active.auid);
            // The 10 remaining games match the gameAmount of the queued action below, so the
            // client and the server are told the same run length.
            Assert.Equal(10, active.remainingGames);
            Assert.Empty(app.blockGameBoosts);
            // After activation the button shows the active sprite and its Button is no longer
            // interactable.
            Assert.Equal("button_boost_active", tiles[2].boostOrShopButtonImage.sprite.name);
            Assert.False(tiles[2].boostOrShopButtonImage.GetComponent<Button>().interactable);
            // The activation is the only action in the queue, which proves that pressing the
            // button queued nothing else.
            BoostActivateAction queued = Assert.IsType<BoostActivateAction>(Assert.Single(MenuWorld.QueuedActions()));
            Assert.Equal("block-1", queued.boostAuid);
            Assert.Equal(10, queued.gameAmount);

            // A boost the player can afford opens the shop on it, and leaving the shop returns here.
            tiles[0].BoostShopButtonPressed();
            // Opening the shop also preselects the find-differences boost type and sets the static
            // flag that sends the player back to game selection on exit.
            Assert.True(shop.activeSelf);
            Assert.Equal(typeof(FindDifferencesGameBoost), BuyableItemScript.preselectedItem);
            Assert.True(ExitShopButton.returnBackToGameSelection);
            MenuWorld.NoErrors();
        }

        [Fact]
        public void AQuestMapsTilesAreStoredUnderItsQuestForTheNextStart()
        {
            MenuWorld.Player(0);
            ScrollingManager scrolling = MenuWorld.ScrollingLock(MenuWorld.Canvas());
            // A swiping-scene manager for the fun park is registered on the scrolling manager
            // before the quest map for that scene is built.
            scrolling.swipingSceneManagers[SwipingScenes.FunPark] = new SwipingSceneManager(SwipingScenes.FunPark, scrolling, 18);
            MenuWorld.QuestMap(SwipingScenes.FunPark);

            ApplicationHandler.ResetJalvariaApplication();
            ApplicationHandler.LoadJalvariaApplicationFromHardDisk();
            // The reloaded application keys the stored quest actor by quest type, and the actor
            // reports the same type back.
            QuestActor stored = ApplicationHandler.GetJalvariaApplication().subGamesInQuests[QuestType.FunparkQuest];
            Assert.Equal(QuestType.FunparkQuest, stored.GetQuestType());
            MenuWorld.NoErrors();
        }
    }
}
