/*
 * Runs the quest screen's progress bar against treasure rewards. A player is set up in a
 * PlayerStore, its start reply is applied through Menu.Start, and the bar with its three markers
 * is activated so it reads the quest's progress. The first test uses a running GameServer and
 * checks coins, boosts, tickets, dialogues and the ItemFoundActions that reach the server or wait
 * on disk; the second uses the store alone and checks that treasures already marked found stay
 * found. Menu.StartServer must come before the player and Menu.Start, and Menu.Stop in finally
 * waits for sending to end. DialogueCanvas builds the full-screen panels, each with an OK button,
 * plus the treasure dialogue's caption layouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.GUI.Quest;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.MainMenu.TreasureGainedDialogue;
using Assets.MeldeBex.PushNotification;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.quest;
using Server;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    public class QuestTests
    {
        // The quest screen's bar with its three treasure markers, as the quest scene holds them.
        private sealed class QuestBar
        {
            public QuestProgressBarScript bar;
            public GameObject map, monster;
            public ProgressBoostScript first, second, final;

            /// <summary>
            /// The bar object starts inactive and becomes active only when a test calls
            /// SetActive(true), so it reads the quest after all its fields and the three markers
            /// are set; the monster starts hidden, and map is the tagged object a finished quest
            /// switches off.
            /// </summary>
            public QuestBar(QuestType type, string mapTag)
            {
                map = World.Tagged(mapTag);
                GameObject screen = new GameObject("QuestScreen");
                new GameObject("MonsterWithSpeechBubble").transform.SetParent(screen.transform, false);
                monster = new GameObject("Monster");
                monster.SetActive(false);
                GameObject go = new GameObject("ProgressBar");
                go.SetActive(false);
                go.transform.SetParent(screen.transform, false);
                bar = go.AddComponent<QuestProgressBarScript>();
                bar.questType = type;
                bar.progressBar = new GameObject("Fill").AddComponent<Image>();
                bar.progressText = new GameObject("Text").AddComponent<Text>();
                bar.particleGO = new GameObject("Particles");
                bar.monster = monster;
                bar.boostTray = new GameObject("BoostTray");
                bar.boostDescription = new GameObject("BoostDescription");
                first = Marker(type, Treasures.FIRST);
                second = Marker(type, Treasures.SECOND);
                final = Marker(type, Treasures.FINAL);
            }

            /// <summary>
            /// Each marker is a child of the bar with an Animator and an Image, and shares the
            /// bar's fill image; the tests read its Image.enabled to see whether the marker is
            /// still shown.
            /// </summary>
            private ProgressBoostScript Marker(QuestType type, Treasures treasures)
            {
                GameObject go = new GameObject(treasures.ToString());
                go.transform.SetParent(bar.transform, false);
                go.AddComponent<Animator>();
                go.AddComponent<Image>();
                ProgressBoostScript marker = go.AddComponent<ProgressBoostScript>();
                marker.questType = type;
                marker.treasures = treasures;
                marker.progressBar = bar.progressBar;
                return marker;
            }
        }

        [Fact]
        public void FillingTheBarFindsTheTreasuresAndCompletesTheQuest()
        {
            GameServer server = Menu.StartServer();
            try
            {
                PlayerStore.PlayerData p = server.Store.NewPlayer();
                // The street quest starts at half, past the first treasure but short of the second
                // and the final one.
                p.quests.OfType<StreetQuest>().Single().progress = 0.5;
                Menu.Start(server.Store, p);
                DialogueCanvas canvas = DialogueCanvas.Build(FullScreenPanels.QuestCompleteDialogue, FullScreenPanels.TreasureGainedDialogue);
                QuestCompleteDialogueController complete = canvas.Add<QuestCompleteDialogueController>(FullScreenPanels.QuestCompleteDialogue);
                complete.monsterImage = new GameObject("MonsterImage").AddComponent<Image>();
                complete.monsterText = new GameObject("MonsterText").AddComponent<Text>();
                Text[] captions = canvas.TreasureDialogue();
                QuestBar quest = new QuestBar(QuestType.StreetQuest, "StreetMap");
                // The application object holds the player and quests the start reply put there;
                // the test asserts against it and against p, the server's copy.
                JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();

                // The street screen opens at 50%: the first treasure (20%) is found at once.
                quest.bar.gameObject.SetActive(true);
                Assert.Equal("50/100%", quest.bar.progressText.text);
                Headless.Frame();
                quest.first.CreateTreasureWonAnimation();      // the event of its ScaleAndFade animation
                // The first treasure gives 800 coins, shown in the one-treasure layout as caption
                // 0.
                Assert.Equal(800, app.player.coins);
                StreetQuest street = app.quests.OfType<StreetQuest>().Single();
                Assert.True(street.firstTreasureFound);
                Assert.False(street.secondTreasureFound);
                Assert.True(canvas[FullScreenPanels.TreasureGainedDialogue].activeSelf);
                Assert.Equal("800 x Münzbeutel", captions[0].text);
                // The action is sent in the background, so the test waits until the server's copy
                // of the player shows the coins, then checks that the action names this quest.
                Assert.True(Headless.RunUntil(() => p.player.coins == 800), "the found treasure reaches the server");
                Assert.Equal(street.id, p.receivedActions.OfType<ItemFoundAction>().Single().questId);

                // A game brought the quest to 100%: back on the screen the bar fills up, the second
                // and the final treasure are found and the quest is complete.
                DisplayFullscreenDialogues.HideFullScreenDialogue();
                street.progress = 1;
                // Switching the bar off and on makes it read the new progress of 1, as the screen
                // does when it is reopened after a game.
                quest.bar.gameObject.SetActive(false);
                quest.bar.gameObject.SetActive(true);
                Assert.True(Headless.RunUntil(() => street.finalTreasureFound, 5));
                Assert.True(street.secondTreasureFound);
                // 4300 coins in all: 800 from the first treasure, 1000 from the second and 2500
                // from the final.
                Assert.Equal(800 + 1000 + 2500, app.player.coins);
                Assert.Equal(2, app.rubberGameBoosts.Count);
                Assert.Single(app.lootedTickets);
                Assert.True(canvas[FullScreenPanels.QuestCompleteDialogue].activeSelf);
                Assert.Equal("Donna", complete.monsterText.text);
                // With the quest complete, the map is hidden and the monster is shown in its
                // place.
                Assert.False(quest.map.activeSelf);
                Assert.True(quest.monster.activeSelf);

                // A tap closes it and shows the final treasure.
                Headless.SetMouseButton(0, true);
                Headless.Frame();
                Headless.SetMouseButton(0, false);
                Headless.Frame();
                Assert.False(canvas[FullScreenPanels.QuestCompleteDialogue].activeSelf);
                Assert.True(canvas[FullScreenPanels.TreasureGainedDialogue].activeSelf);
                // Captions 1 and 2 belong to the two-treasure layout, so the final treasure's
                // ticket and its 2500 coins are shown together there.
                Assert.Equal(new[] { "1 x Los", "2500 x Münzbeutel" }, captions.Skip(1).Take(2).Select(t => t.text));
                // Found while the second's were being sent, the final treasure's actions wait on disk for the next request.
                List<ItemFoundAction> found = Menu.FoundItems(p);
                // Six distinct items by auid across the server and the disk, all from this quest.
                Assert.Equal(6, found.Count);
                Assert.All(found, a => Assert.Equal(street.id, a.questId));
                Assert.Empty(Headless.Errors);
            }
            finally
            {
                // Stopping in finally clears GAME_SERVER_ADDRESS even when an assertion fails.
                Menu.Stop(server);
            }
        }

        [Fact]
        public void TreasuresFoundInAnEarlierSessionStayFound()
        {
            // No server runs in this test; the store produces the start reply on its own.
            World.Fresh();
            PlayerStore store = new PlayerStore("http://127.0.0.1/media/");
            PlayerStore.PlayerData p = store.NewPlayer();
            LakeQuest lake = p.quests.OfType<LakeQuest>().Single();
            lake.progress = 0.8;
            // Both lake flags are set at 80%, so the bar must not award the first and second
            // treasures again.
            lake.firstTreasureFound = lake.secondTreasureFound = true;
            StreetQuest street = p.quests.OfType<StreetQuest>().Single();
            street.progress = 1;
            street.firstTreasureFound = street.secondTreasureFound = street.finalTreasureFound = true;
            Menu.Start(store, p);
            DialogueCanvas canvas = DialogueCanvas.Build(FullScreenPanels.QuestCompleteDialogue);

            // Lake at 80% with both treasures found: the passed markers are hidden and give nothing.
            QuestBar lakeBar = new QuestBar(QuestType.LakeQuest, "LakeMap");
            lakeBar.bar.gameObject.SetActive(true);
            Headless.RunFrames(2);
            // The passed markers have their images switched off, while the final marker, still
            // ahead, stays shown.
            Assert.False(lakeBar.first.GetComponent<Image>().enabled);
            Assert.False(lakeBar.second.GetComponent<Image>().enabled);
            Assert.True(lakeBar.final.GetComponent<Image>().enabled);
            Assert.Equal(0, ApplicationHandler.GetJalvariaApplication().player.coins);
            Assert.Empty(ApplicationHandler.GetJalvariaApplication().blockGameBoosts);

            // The completed street quest opens on its finished screen, without the completion dialogue.
            QuestBar streetBar = new QuestBar(QuestType.StreetQuest, "StreetMap");
            streetBar.bar.gameObject.SetActive(true);
            Headless.RunFrames(2);
            // A finished quest switches its bar off and hides the map, showing only the monster,
            // without opening the completion dialogue or awarding coins.
            Assert.False(streetBar.bar.gameObject.activeSelf);
            Assert.False(streetBar.map.activeSelf);
            Assert.True(streetBar.monster.activeSelf);
            Assert.False(canvas[FullScreenPanels.QuestCompleteDialogue].activeSelf);
            Assert.Equal(0, ApplicationHandler.GetJalvariaApplication().player.coins);
            Assert.Empty(Headless.Errors);
        }
    }

    /// <summary>The session a menu job runs in: the server stand-in and the applied start reply.</summary>
    static class Menu
    {
        /// <summary>
        /// World.Fresh runs first; then the server starts and its BaseAddress goes into
        /// GAME_SERVER_ADDRESS, which Stop clears again.
        /// </summary>
        public static GameServer StartServer()
        {
            World.Fresh();
            GameServer server = new GameServer(0).Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", server.BaseAddress);
            return server;
        }

        public static void Stop(GameServer server)
        {
            // Waits, with a limit of 2, until no actions are being sent, so a request in flight is
            // not cut off when the server stops.
            Headless.RunUntil(() => !PersistencyService.nonStrictActionsSending, 2);
            server.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", null);
        }

        /// <summary>The items of the ItemFoundActions that reached the server or wait on disk to be sent.</summary>
        public static List<ItemFoundAction> FoundItems(PlayerStore.PlayerData p)
        {
            // Joins the actions the server received with those loaded from disk; grouping by the
            // item's auid keeps one action per item, so an item both received and still stored
            // counts once.
            return p.receivedActions.Concat(PersistencyService.LoadAllAbstractAppActionsFromHardDisk().abstractAppActions)
                .OfType<ItemFoundAction>().GroupBy(a => a.item.auid).Select(g => g.First()).ToList();
        }

        /// <summary>The always-present object that requests run on, then the player's start reply applied.</summary>
        public static void Start(PlayerStore store, PlayerStore.PlayerData p, List<Item> rewards = null)
        {
            GameObject immortal = World.Tagged("ImmortalMonobehaviour");
            // The ImmortalMonoBehaviour and PushNotificationReceiver are put on the tagged object
            // before the reply is handled.
            immortal.AddComponent<ImmortalMonoBehaviour>();
            immortal.AddComponent<PushNotificationReceiver>();
            // The store's reply goes through JsonUtils both ways, so the client handles a
            // StartResponse deserialized from JSON rather than the store's own object.
            StartResponse reply = JsonUtils.DeserializeString<StartResponse>(JsonUtils.SerializeObject(store.StartReply(p, store.OpenSession(p), 0)));
            // rewards replaces whatever the round trip left in that field, and is null unless a
            // caller passes a list.
            reply.rewards = rewards;
            ApplicationHandler.HandleStartResponse(reply);
            ApplicationHandler.GetJalvariaApplication().hideTutorial = true;
        }
    }

    /// <summary>The menu canvas (MenuWorld.Canvas) with the full-screen panels it switches, each with an OK button.</summary>
    sealed class DialogueCanvas
    {
        public CanvasManager manager;
        private readonly Dictionary<FullScreenPanels, GameObject> panels = new Dictionary<FullScreenPanels, GameObject>();

        /// <summary>
        /// Indexing a panel not passed to Build throws, since the dictionary holds only those
        /// panels.
        /// </summary>
        public GameObject this[FullScreenPanels name] => panels[name];

        /// <summary>
        /// Every panel gets an OkButton child with a Button; then one canvas is built over all the
        /// panels and given the scrolling lock.
        /// </summary>
        public static DialogueCanvas Build(params FullScreenPanels[] names)
        {
            DialogueCanvas canvas = new DialogueCanvas();
            foreach (FullScreenPanels name in names)
            {
                canvas.panels[name] = MenuWorld.Panel(name);
                MenuWorld.Child(canvas.panels[name], "OkButton").AddComponent<Button>();
            }
            canvas.manager = MenuWorld.Canvas(canvas.panels.Values.ToArray());
            MenuWorld.ScrollingLock(canvas.manager);
            return canvas;
        }

        public T Add<T>(FullScreenPanels name) where T : Component => panels[name].AddComponent<T>();

        /// <summary>
        /// Looks the button up by the child name Build gave it.
        /// </summary>
        public Button OkButton(FullScreenPanels name) => panels[name].transform.FindChild("OkButton").GetComponent<Button>();

        /// <summary>The treasure dialogue's four layouts (1 to 4 images, each with a caption); returns the captions
        /// of the one-, two- and three-treasure layouts in order.</summary>
        public Text[] TreasureDialogue()
        {
            // captions fills in layout order, so the returned array holds 10 captions: index 0 for
            // one treasure, 1 to 2 for two, 3 to 5 for three and 6 to 9 for four.
            TreasureGainedDialogueController controller = Add<TreasureGainedDialogueController>(FullScreenPanels.TreasureGainedDialogue);
            List<Text> captions = new List<Text>();
            Image[] Layout(int n)
            {
                Image[] images = new Image[n];
                for (int i = 0; i < n; i++)
                {
                    images[i] = new GameObject("Treasure" + n + "_" + i).AddComponent<Image>();
                    // Each image is a child of the treasure panel, and each caption is a child of
                    // its image.
                    images[i].transform.SetParent(panels[FullScreenPanels.TreasureGainedDialogue].transform, false);
                    GameObject caption = new GameObject("Caption");
                    caption.transform.SetParent(images[i].transform, false);
                    captions.Add(caption.AddComponent<Text>());
                }
                return images;
            }
            controller.oneTreasure = Layout(1);
            controller.twoTreasures = Layout(2);
            controller.threeTreasures = Layout(3);
            controller.fourTreasures = Layout(4);
            return captions.ToArray();
        }
    }
}
