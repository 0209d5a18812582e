/*
 * Checks that the application state held by ApplicationHandler can be filled from a start reply,
 * saved to disk and loaded back. A reply goes through HandleStartResponse,
 * SaveJalvariaApplicationToHardDisk writes it to the save location, and
 * LoadJalvariaApplicationFromHardDisk reads it again. Every test first calls World.Fresh so the
 * shared static state starts empty, and the directory it returns is where the save file is
 * written. The reply built by Reply drives both the wire round trip and the disk round trip, so
 * its items and quests set what the assertions expect. State is read only through
 * GetJalvariaApplication, after the handler calls that fill it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.item.boost;
using com.jalvaria.core.entities.principal.player;
using com.jalvaria.core.entities.quest;
using com.jalvaria.core.entities.tutorial;
using com.jalvaria.core.entities.tweak;

namespace Game.Tests
{
    /// <summary>The application state: filled from a start reply, saved encrypted, loaded again.</summary>
    public class ApplicationStateTests
    {
        /// <summary>
        /// Builds a new reply on every call, so a test can add tweakables without changing what
        /// another test sees. It holds one item of each kind the state sorts into its own list. The
        /// two tickets differ only in bought, which picks boughtTickets or lootedTickets. The
        /// rubber boost is automatic, so it is expected in activeBoosts rather than in
        /// rubberGameBoosts. The player already holds 120 coins and the bag holds 50, so a total of
        /// 170 would show the bag counted twice.
        /// </summary>
        private static StartResponse Reply()
        {
            return new StartResponse
            {
                appSession = new AppSession { sessionId = "s1" },
                player = new Player { coins = 120, anonymous = true },
                items = new List<Item>
                {
                    new Ticket { id = "bought", bought = true },
                    new Ticket { id = "looted" },
                    new CoinBag { id = "coins", coins = 50 },
                    new SwapGameBoost { id = "swap" },
                    new RubberGameBoost { id = "rubber", automatic = true },
                    new Diamond { id = "diamond" }
                },
                quests = new List<Quest> { new FunparkQuest { id = "q1", progress = 0.5 }, new LakeQuest { id = "q2", firstTreasureFound = true } },
                playerTutorial = new PlayerTutorial { navigationTutorial = new NavigationTutorial { lastStep = 1, startedOn = new DateTime(2017, 5, 1) } },
                ticketsInLottery = 3,
                tweakables = new List<Tweakable> { new Tweakable { name = "base_price.ticket", value = "40" } }
            };
        }

        [Fact]
        public void AStartReplyFromTheWireFillsTheStateAndItsInventoryLists()
        {
            World.Fresh();
            // As PostRequest reads it: the JSON the server writes, with the items' type names.
            string wire = JsonUtils.SerializeObject(Reply());
            // The reply is serialized and parsed back before it is applied, so the concrete item
            // and quest subclasses must survive on their type names alone.
            ApplicationHandler.HandleStartResponse(JsonUtils.DeserializeString<StartResponse>(wire));

            JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();
            Assert.Equal("s1", app.sessionId);
            // The coin bag of a start reply is already in the player's coins.
            Assert.Equal(120, app.player.coins);
            // Ticket { bought = true } lands in boughtTickets; the ticket without the flag lands
            // in lootedTickets.
            Assert.Equal("bought", Assert.Single(app.boughtTickets).id);
            Assert.Equal("looted", Assert.Single(app.lootedTickets).id);
            Assert.Equal("swap", Assert.Single(app.swapGameBoosts).id);
            // An automatic rubber boost is counted as active and is not also kept among the rubber
            // boosts on hand.
            Assert.IsType<RubberGameBoost>(Assert.Single(app.activeBoosts));
            Assert.Empty(app.rubberGameBoosts);
            Assert.Equal("diamond", Assert.Single(app.diamonds).id);
            Assert.IsType<FunparkQuest>(app.quests[0]);
            Assert.True(Assert.IsType<LakeQuest>(app.quests[1]).firstTreasureFound);
            Assert.Equal(1, app.playerTutorial.navigationTutorial.lastStep);
            Assert.Equal(3, app.ticketsInLottery);
            // The tweakable "base_price.ticket" with the text "40" ends up as the number 40 in
            // basePrizes.ticket.
            Assert.Equal(40, app.basePrizes.ticket);

            // A later reply with only what changed keeps the inventory and quests held.
            ApplicationHandler.HandleStartResponse(new StartResponse { appSession = new AppSession { sessionId = "s2" } });
            // The session id is replaced by the newer one, while the reply's empty lists leave the
            // held items and quests alone.
            Assert.Equal("s2", app.sessionId);
            Assert.Single(app.swapGameBoosts);
            Assert.Equal(2, app.quests.Count);
        }

        [Fact]
        public void TweakablesAreReadByTheirKeysAndWithADotOnACommaDevice()
        {
            World.Fresh();
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German formatting uses a comma as its decimal separator, so parsing that followed
            // the current culture would read "1.5" as 15 or fail.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                StartResponse reply = Reply();
                // The key "game_variables.rubber_game.level1.first_star" is expected to fill
                // rubberLevel1Category1.
                reply.tweakables.Add(new Tweakable { name = "game_variables.rubber_game.level1.first_star", value = "45" });
                reply.tweakables.Add(new Tweakable { name = "loot_system.category2.a", value = "1.5" });
                ApplicationHandler.HandleStartResponse(reply);

                JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();
                Assert.Equal(45, app.gameValues.rubberLevel1Category1);
                Assert.Equal(1.5, app.lootValues.category2a);
            }
            finally
            {
                // Puts the thread's culture back even when an assertion throws, so later tests are
                // unaffected.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TheSavedStateLoadsBackWithItsConcreteItemAndQuestTypes()
        {
            string dir = World.Fresh();
            JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();
            // UpdateItems sorts the items into the state's lists directly, without a start reply.
            ApplicationHandler.UpdateItems(Reply().items);
            app.quests = Reply().quests;
            app.sessionId = "s1";
            // An egg holding a Ticket checks that the item inside the egg keeps its concrete type
            // through the save.
            app.currentEasteregg = new EasterEgg { item = new Ticket { id = "egg" }, xPosition = 0.25f };
            ApplicationHandler.SaveJalvariaApplicationToHardDisk();

            // The file is encrypted.
            byte[] file = File.ReadAllBytes(Path.Combine(dir, ApplicationHandler.JALVARIA_APPLICATION_SAVELOCATION));
            // The id "swap" would appear in plain JSON, so its absence from the raw bytes shows
            // that the file is not stored as readable text.
            Assert.DoesNotContain("swap", Encoding.UTF8.GetString(file));

            // Clears the state held in memory, so everything asserted below can only have come
            // from the file.
            ApplicationHandler.ResetJalvariaApplication();
            ApplicationHandler.LoadJalvariaApplicationFromHardDisk();
            // The state is fetched again because the reset may have replaced the instance the test
            // held.
            app = ApplicationHandler.GetJalvariaApplication();
            Assert.Equal("s1", app.sessionId);
            Assert.IsType<RubberGameBoost>(Assert.Single(app.activeBoosts));
            Assert.Equal("swap", Assert.Single(app.swapGameBoosts).id);
            Assert.IsType<Diamond>(Assert.Single(app.diamonds));
            Assert.True(Assert.Single(app.boughtTickets).bought);
            Assert.IsType<FunparkQuest>(app.quests[0]);
            Assert.IsType<LakeQuest>(app.quests[1]);
            Assert.Equal("egg", Assert.IsType<Ticket>(app.currentEasteregg.item).id);
            Assert.Equal(0.25f, app.currentEasteregg.xPosition);
        }

        [Fact]
        public void WithoutASaveFileLoadingLeavesAFreshState()
        {
            World.Fresh();
            // The fresh directory holds no save file, so loading must leave the empty state in
            // place rather than throw.
            ApplicationHandler.LoadJalvariaApplicationFromHardDisk();

            JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();
            Assert.Null(app.sessionId);
            Assert.Null(app.player);
            Assert.Null(app.quests);
        }
    }
}
