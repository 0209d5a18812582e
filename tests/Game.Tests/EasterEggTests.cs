/*
 * Tests how EasterEggService hides eggs and applies its cooldown, which is measured from the
 * player's lastEastereggOn. The first test runs a GameServer and starts the menu for a player
 * whose last find is a little over a day old. It then lets an egg appear, taps it, and checks the
 * reward effects, the treasure dialogue, the report that reaches the server, and that no second
 * egg appears. The second test runs against a bare PlayerStore. It checks that a stored egg
 * survives a save and reload, stays when the last find is older than the cooldown, and is removed
 * with its scene object when a find inside the cooldown is reported. The server is stopped in
 * finally so the next test can start its own.
 */
using System;
using System.Linq;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Services;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.item.find;
using Server;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    public class EasterEggTests
    {
        [Fact]
        public void AnEggAppearsAfterTheCooldownAndATapCollectsIt()
        {
            GameServer server = Menu.StartServer();
            try
            {
                PlayerStore.PlayerData p = server.Store.NewPlayer();
                p.player.lastEastereggOn = DateTime.UtcNow.AddMinutes(-1441);   // a day (the cooldown) and a minute ago
                Menu.Start(server.Store, p);
                // Builds the treasure-gained panel; its caption texts are read after the tap.
                DialogueCanvas canvas = DialogueCanvas.Build(FullScreenPanels.TreasureGainedDialogue);
                Text[] captions = canvas.TreasureDialogue();
                JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();

                // A scene change looks for eggs (ScrollingManager.SceneChanged): one is hidden in a scene.
                EasterEggService.CheckForEastereggs();
                EasterEgg egg = app.currentEasteregg;
                Assert.NotNull(egg);
                // The item is marked as found through an egg, which tells this find apart from
                // loot or quest finds.
                Assert.Equal(FindReason.EASTEREGG, egg.item.findReason);
                // xPosition is a fraction of the scene's width, from 0 to 1.
                Assert.InRange(egg.xPosition, 0f, 1f);

                // Its scene places the egg prefab (SwipingSceneManager.AttachEasterEggToScene), showing the item.
                GameObject go = World.Tagged("EasterEgg");
                go.AddComponent<SpriteRenderer>();
                // The egg is looked up by its attachedScene, and SetEasteregg gives the renderer
                // the item's sprite.
                go.AddComponent<EasterEggScript>().SetEasteregg(EasterEggService.GetEasterEggForScene(egg.attachedScene));
                Assert.NotNull(go.GetComponent<SpriteRenderer>().sprite);

                Headless.Send(go, "OnMouseUp");
                // Destroy takes effect at the end of a frame. A destroyed Unity object compares
                // equal to null through its overloaded ==, so the check below uses == rather than
                // Assert.Null.
                Headless.Frame();
                Assert.True(go == null);
                // A coin bag rains coins and any other item rains sparks.
                Assert.NotNull(GameObject.Find(egg.item is CoinBag ? "CoinRain(Clone)" : "SparkRain(Clone)"));
                Assert.True(canvas[FullScreenPanels.TreasureGainedDialogue].activeSelf);
                // The caption begins "amount x name". A coin bag counts its coins, so a bag of 50
                // reads "50 x " followed by its name; any other item counts 1.
                int amount = egg.item is CoinBag bag ? bag.coins : 1;
                Assert.StartsWith(amount + " x " + ItemService.GetNameOfItem(egg.item), captions[0].text);
                // Collecting the egg clears it from the state.
                Assert.Null(app.currentEasteregg);
                // The report travels asynchronously, so frames are pumped until the server's
                // last-find time is within the last minute.
                Assert.True(Headless.RunUntil(() => p.player.lastEastereggOn > DateTime.UtcNow.AddMinutes(-1)), "the find reaches the server");
                ItemFoundAction found = Menu.FoundItems(p).Single();
                Assert.Equal(egg.item.auid, found.item.auid);
                // An egg find belongs to no quest, so no quest id is sent with it.
                Assert.Null(found.questId);

                // Until the cooldown has passed again, no new egg appears.
                EasterEggService.CheckForEastereggs();
                // The find just reported restarts the cooldown, so an immediate second check
                // yields nothing.
                Assert.Null(app.currentEasteregg);
                Assert.Empty(Headless.Errors);
            }
            finally
            {
                Menu.Stop(server);
            }
        }

        [Fact]
        public void AStoredEggIsKeptUntilAFindInsideTheCooldownIsReported()
        {
            World.Fresh();
            // A store with no running server, enough to start the menu and hold the player.
            PlayerStore store = new PlayerStore("http://127.0.0.1/media/");
            Menu.Start(store, store.NewPlayer());
            JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();

            // A player who never found one gets an egg at once; it is saved with the application.
            EasterEggService.CheckForEastereggs();
            EasterEgg egg = app.currentEasteregg;
            // Reset and reload show that the egg was written to the save file along with the rest
            // of the state.
            ApplicationHandler.ResetJalvariaApplication();
            ApplicationHandler.LoadJalvariaApplicationFromHardDisk();
            app = ApplicationHandler.GetJalvariaApplication();
            Assert.Equal(egg.attachedScene, app.currentEasteregg.attachedScene);
            Assert.Equal(egg.item.GetType(), app.currentEasteregg.item.GetType());

            // A find reported by the server from before the cooldown keeps it.
            app.player.lastEastereggOn = DateTime.UtcNow.AddDays(-2);
            EasterEggService.CheckForEastereggs();
            Assert.NotNull(app.currentEasteregg);

            // A find inside the cooldown (on another device) removes it, from the scene too.
            GameObject shown = World.Tagged("EasterEgg");
            app.player.lastEastereggOn = DateTime.UtcNow.AddHours(-1);
            EasterEggService.CheckForEastereggs();
            // One frame lets the destroyed egg object go away.
            Headless.Frame();
            Assert.Null(app.currentEasteregg);
            Assert.True(shown == null);
            // The removal is saved too, so a reload brings the egg back.
            ApplicationHandler.ResetJalvariaApplication();
            ApplicationHandler.LoadJalvariaApplicationFromHardDisk();
            Assert.Null(ApplicationHandler.GetJalvariaApplication().currentEasteregg);
        }
    }
}
