/*
 * Plays each mini-game through its own scripts in the headless world and checks the result that
 * the round sends. Play starts a player on the local server, asks the sub-game loader for the game
 * type and hands it a game whose GameResult object the test keeps. Scene builds an inactive
 * hierarchy with a camera, sound and the result handler, and each test adds its game's objects
 * before Open activates it. Simulated mouse, touch and button input then plays the round.
 * AssertDebriefLoaded waits for the debrief scene and for sending to finish, and the kept
 * GameResult then holds the score, the answer and the success flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.AppEntities;
using Assets.MeldeBex.Games;
using Assets.MeldeBex.Games.QuestionScreen;
using Assets.MeldeBex.Games.Timers;
using Assets.MeldeBex.QuadResizing;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.match;
using Server;
using UnityEngine;
using UnityEngine.UI;
using Block = Assets.MeldeBex.Games.BlockGame;
using E = com.jalvaria.core.entities.game;
using FD = Assets.MeldeBex.Games.FindDifferencesGame;
using MMMG = Assets.MeldeBex.Games.MatchMakingMemoryGame;
using OHB = Assets.MeldeBex.Games.OneHandedBanditGame;
using Rubber = Assets.MeldeBex.Games.RubberGame;
using Sling = Assets.MeldeBex.Games.SlingShotGame;
using Spot = Assets.MeldeBex.Games.SpotGame;
using Swap = Assets.MeldeBex.Games.SwapGame;

namespace Game.Tests
{
    /// <summary>Jobs 24 to 31: each game played through its own scripts, with only the objects they look up, to the
    /// score and answer its result carries into the debrief.</summary>
    public class MiniGameTests : IDisposable
    {
        // The game server stand-in, which receives the evaluated game.
        private readonly GameServer server = Menu.StartServer();

        /// <summary>
        /// xUnit disposes each test's instance after the test. The loader's media paths are a
        /// static field that only the spot test fills, so they are cleared here to keep them out of
        /// the next test.
        /// </summary>
        public void Dispose()
        {
            Menu.Stop(server);
            MediaPaths(null);
        }

        // A started player whose tile opened the loader, and the game the loader fetched (what its media callback
        // leaves: the media paths, none here but the spot's video).
        private GameResult Play(E.GameType type, E.Game game, params string[] mediaPaths)
        {
            // Starts a new player stored on the server, before the loader is asked for a game.
            Menu.Start(server.Store, server.Store.NewPlayer());
            // The object tagged ImmortalMonobehaviour is marked DontDestroyOnLoad, so it survives
            // the scene loads that follow, the debrief included.
            UnityEngine.Object.DontDestroyOnLoad(GameObject.FindGameObjectWithTag("ImmortalMonobehaviour"));
            // Asks the loader for the game type with a null second argument, then gives it one
            // frame to begin.
            SubGameLoaderScript.LoadLevel(type, null);
            Headless.Frame();
            // An empty params array becomes null, so only a game given media paths, such as the
            // spot, sees a non-null array.
            MediaPaths(mediaPaths.Length == 0 ? null : mediaPaths);
            GameResult result = new GameResult { id = "result-1" };
            // The result is handed over inside the response and the same instance is returned, so
            // the test reads what the game writes into it.
            SubGameLoaderScript.SetAppGame(new AppGame { playSpResponse = new PlaySpResponse { game = game, gameResult = result } });
            GameObject music = new GameObject("MusicService");
            music.AddComponent<AudioSource>();
            music.AddComponent<MusicService>().backgroundMusicClips = new[] { Resources.Load<AudioClip>("music") };
            // Each headless frame advances 0.1 s unless a test sets its own step.
            Headless.FrameSeconds = 0.1f;
            return result;
        }

        private static void MediaPaths(string[] paths)
        {
            // mediaPaths is a private static field, so it is set by reflection with a null target.
            typeof(SubGameLoaderScript).GetField("mediaPaths", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, paths);
        }

        // The game scene, built inactive so that every object exists before the first Awake (Open).
        private static GameObject Scene()
        {
            GameObject scene = new GameObject("Scene");
            // Built inactive so that every object and every reference is in place before any Awake
            // runs on activation.
            scene.SetActive(false);
            GameObject camera = Go("Main Camera", scene);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);
            Go("SoundHolder", scene).AddComponent<SoundSystem>();
            Go("GameUtilities", scene).AddComponent<GameResultHandler>();
            return scene;
        }

        private static void Open(GameObject scene)
        {
            scene.SetActive(true);
            // Activation runs Awake and OnEnable, and the one frame after it lets Start and the
            // first Update run.
            Headless.Frame();
        }

        private static GameObject Go(string name, GameObject parent)
        {
            GameObject go = new GameObject(name);
            // worldPositionStays false keeps the new object's local transform at the parent's
            // origin.
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // The timer bar: background, bar and clock sprites under the container.
        private static GameTimer TimerContainer(GameObject scene)
        {
            GameObject timer = Go("TimerContainer", scene);
            GameObject background = Go("Background", timer);
            background.AddComponent<SpriteRenderer>();
            GameObject bar = Go("Bar", background);
            bar.AddComponent<SpriteRenderer>();
            // The clock sits under the bar and the bar under the background, nested inside the
            // container the GameTimer is added to.
            Go("Clock", bar).AddComponent<SpriteRenderer>();
            return timer.AddComponent<GameTimer>();
        }

        // The "3, 2, 1, LOS" text with its shadow child; its animation events are GoToNextText.
        private static CounterTextController Counter(GameObject scene, GameSchedulePrototype schedule)
        {
            GameObject counter = Go("CounterText", scene);
            counter.AddComponent<Animator>();
            counter.AddComponent<TextMesh>();
            counter.AddComponent<MeshRenderer>();
            GameObject shadow = Go("Shadow", counter);
            shadow.AddComponent<TextMesh>();
            shadow.AddComponent<MeshRenderer>();
            CounterTextController controller = counter.AddComponent<CounterTextController>();
            controller.gameSchedule = schedule;
            return controller;
        }

        private static void CountDown(CounterTextController counter)
        {
            // Five calls replay the animation events that step the counter through its texts and
            // one step past the last.
            for (int i = 0; i < 5; i++)
            {
                counter.GoToNextText();
            }
        }

        // The quiz panel: the question text and four answer buttons.
        private static GameObject Quiz(GameObject scene)
        {
            GameObject quiz = Go("QuestionLogicContainer", scene);
            Go("QuestionText", quiz).AddComponent<Text>();
            for (int i = 0; i < 4; i++)
            {
                // All four buttons are named Answer at first. AnswerCorrectly depends on
                // QuestionLogic later renaming the correct one to 0.
                GameObject button = Go("Answer", quiz);
                button.AddComponent<Image>();
                button.AddComponent<Button>();
                Go("Text", button).AddComponent<Text>();
                button.AddComponent<AnswerButtonListener>();
            }
            quiz.AddComponent<QuestionLogic>();
            return quiz;
        }

        // The server lists the correct answer second; QuestionLogic names the button of the correct one "0".
        private static E.GameQuestion Question()
        {
            // The correct answer is listed second, so a correct pick must come from the correct
            // flag, not from a button's position.
            return new E.GameQuestion
            {
                caption = "Which brand?",
                possibleAnswers = new List<E.QuestionAnswer>
                {
                    new E.QuestionAnswer { id = "a", caption = "Other", correct = false },
                    new E.QuestionAnswer { id = "b", caption = "Right", correct = true },
                    new E.QuestionAnswer { id = "c", caption = "Wrong", correct = false },
                    new E.QuestionAnswer { id = "d", caption = "None", correct = false }
                }
            };
        }

        private static void AnswerCorrectly(GameObject quiz)
        {
            // Single fails if no button or more than one button is named 0, so a wrong renaming
            // cannot pass unnoticed.
            quiz.GetComponentsInChildren<AnswerButtonListener>().Single(b => b.name == "0").ButtonTapped();
        }

        private static void AssertCorrectAnswer(GameResult result)
        {
            // The answer carries the id of the chosen answer, b, and the result is marked
            // successful.
            Assert.Equal("b", Assert.IsType<QuestionGameAnswer>(result.answer).answer.id);
            Assert.True(result.successful);
        }

        // Screen pixels of a world point seen by the scene's camera (size 5 at the origin).
        private static Vector3 Pixel(Vector3 world)
        {
            // An orthographic size of 5 means 10 world units span the screen height, and the
            // camera sits at the origin. At 1280 by 720 that is 72 pixels per unit, so world (1,
            // 0) maps to pixel (712, 360).
            float perUnit = Screen.height / 10f;
            return new Vector3(world.x * perUnit + Screen.width / 2f, world.y * perUnit + Screen.height / 2f, 0f);
        }

        private static void Drag(GameObject target, Vector3 from, Vector3 to)
        {
            // Mouse down is sent at the start point. The mouse then moves to the target, where
            // drag and up are both sent, so the whole drag takes no frames.
            Input.mousePosition = Pixel(from);
            Headless.Send(target, "OnMouseDown");
            Input.mousePosition = Pixel(to);
            Headless.Send(target, "OnMouseDrag");
            Headless.Send(target, "OnMouseUp");
        }

        private static void AssertDebriefLoaded()
        {
            // The debrief scene must appear in the loaded list before the sending check is made.
            Assert.True(Headless.RunUntil(() => Headless.LoadedScenes.Contains("Debrief")));
            // The evaluated game is sent before the errors are checked.
            Assert.True(Headless.RunUntil(() => !PersistencyService.nonStrictActionsSending));
            MenuWorld.NoErrors();
        }

        [Fact]
        public void SwapGameTilesSlidBackIntoThePictureScoreEveryPlacedTile()
        {
            GameResult result = Play(E.GameType.SwapGame, new E.SwapGame { id = "game-1" });
            // The screen size is set before the scene opens, so the quad that fits the screen sees
            // 16:9.
            Screen.width = 1280;
            Screen.height = 720;
            GameObject scene = Scene();
            Swap.TweakValuesHereSwapGame tweak = Go("TweakValuesHere", scene).AddComponent<Swap.TweakValuesHereSwapGame>();
            // A 160 by 90 texture cut into 3 by 2 blocks gives the six tiles counted below.
            tweak.texture = new Texture2D(160, 90);
            tweak.blocksInX = 3;
            tweak.blocksInY = 2;
            tweak.scalingFactorOfBlocks = 0.95f;
            // A 0.1 s tween keeps each wait between drags to a couple of frames.
            tweak.timeToTweenToTargetPosition = 0.1f;
            GameObject ad = Go("AdImage", scene);
            ad.AddComponent<MeshRenderer>();
            ad.AddComponent<MakeQuadFitScreen>();
            Swap.BlockCreator creator = ad.AddComponent<Swap.BlockCreator>();
            creator.blockMaterial = Resources.Load<Material>("Block");
            GameObject logicContainer = Go("GameLogicContainer", scene);
            Swap.GameLogic logic = logicContainer.AddComponent<Swap.GameLogic>();
            CounterTextController counter = Counter(scene, logicContainer.AddComponent<Swap.GameSchedule>());
            logic.gameTimer = TimerContainer(scene);
            GameObject blocks = Go("BlockContainer", scene);
            GameObject dialogues = Go("FullscreenDialogues", scene);
            dialogues.tag = "FullscreenDialogues";
            dialogues.AddComponent<SoundSystem>();

            Open(scene);
            // The countdown must run out before the round starts.
            CountDown(counter);

            // Each misplaced tile is dragged onto the cell its part of the picture belongs to.
            Swap.BlockActor[] tiles = blocks.GetComponentsInChildren<Swap.BlockActor>();
            Assert.Equal(6, tiles.Length);
            // The tiles start shuffled, so at least one is out of place, or the loop below would
            // test nothing.
            Assert.Contains(tiles, t => !t.IsInCorrectIndex());
            // At most six moves, one per tile. Each move drags the first misplaced tile to its
            // home cell, found from the creator's origin and spacing. A tile whose correct index
            // is (2, 1) goes to originX + 2 * deltaX, originY + 1 * deltaY.
            for (int move = 0; move < 6 && tiles.Any(t => !t.IsInCorrectIndex()); move++)
            {
                Swap.BlockActor tile = tiles.First(t => !t.IsInCorrectIndex());
                Vector3 home = new Vector3(creator.getOriginX() + creator.getDeltaX() * tile.GetCorrectIndex().x,
                    creator.getOriginY() + creator.getDeltaY() * tile.GetCorrectIndex().y, 0);
                Drag(tile.gameObject, tile.transform.position, home);
                // Waits until no tile is still tweening, so the next drag starts from positions
                // that have settled.
                Assert.True(Headless.RunUntil(() => tiles.All(t => !t.GetMovingToTargetPosition())));
            }

            AssertDebriefLoaded();
            // -20 to start, 10 for each of the six tiles in place; every cell holds its own tile.
            Assert.Equal(40, result.score);
            // Cell i holds tile i for every cell, so the ordering answer lists 0 to 5 in order.
            Assert.Equal("0,1,2,3,4,5", Assert.IsType<OrderingGameAnswer>(result.answer).orders);
            Assert.True(result.successful);
        }

        [Fact]
        public void BlockGameFrozenTrailRepeatedThenTheQuizAnsweredAddsTheBonus()
        {
            GameResult result = Play(E.GameType.BlockGame, new E.BlockGame { id = "game-1", question = Question() });
            // Frames of 0.05 s are half the 0.1 s between hexagon appearances set below.
            Headless.FrameSeconds = 0.05f;
            Screen.width = 1280;
            Screen.height = 720;
            GameObject scene = Scene();
            Block.TweakValuesHereBlockGame tweak = Go("TweakValuesHere", scene).AddComponent<Block.TweakValuesHereBlockGame>();
            tweak.texture = new Texture2D(160, 90);
            tweak.timeBetweenHexagonAppearances = 0.1f;
            TimerContainer(scene);
            GameObject quiz = Quiz(scene);
            Go("PointsCalculator", scene).AddComponent<Block.PointsCalculatorBlockGame>();
            Go("BlurredBackgroundCreatorContainer", scene).AddComponent<Block.BlurredBackgroundCreatorBlockGame>();
            Material normal = Resources.Load<Material>("HexagonNormal");
            // The normal hexagon material gets a texture of its own before the prefab uses it.
            normal.mainTexture = new Texture2D(4, 4);
            Material green = Resources.Load<Material>("HexagonGreen");
            // The hexagon prefab gets the renderer, collider, animator, sizer and actor, and the
            // creator clones it for every cell.
            GameObject hexagon = Resources.Load<GameObject>("Hexagon");
            hexagon.AddComponent<MeshRenderer>().material = normal;
            hexagon.AddComponent<BoxCollider2D>();
            hexagon.AddComponent<Animator>();
            hexagon.AddComponent<HexagonSizer>();
            hexagon.AddComponent<Block.HexagonActor>();
            GameObject ad = Go("Advertisement", scene);
            ad.AddComponent<MeshRenderer>();
            BoxCollider2D adCollider = ad.AddComponent<BoxCollider2D>();
            Block.HexagonCreator creator = ad.AddComponent<Block.HexagonCreator>();
            creator.hexagonPrototype = hexagon;
            creator.normalMaterial = normal;
            creator.greenMaterial = green;
            creator.mistakeMaterials = new[] { Resources.Load<Material>("HexagonRed") };
            creator.boostMaterials = new[] { Resources.Load<Material>("HexagonYellow") };
            creator.makeQuadFitScreen = ad.AddComponent<MakeQuadFitScreen>();
            ad.AddComponent<Block.HexagonTouchDetector>();
            // includeInactive is needed because the scene is still inactive, and
            // GetComponentsInChildren skips inactive objects without it.
            ad.AddComponent<Block.GameStateControllerBlockGame>().ourCamera = scene.GetComponentsInChildren<Camera>(true)[0];

            // The trail lights up cell by cell; the player remembers it until the cells clear and play starts.
            Open(scene);
            Block.HexagonActor[] cells = ad.GetComponentsInChildren<Block.HexagonActor>();
            Assert.Equal(40, cells.Length);
            HashSet<Block.HexagonActor> trail = new HashSet<Block.HexagonActor>();
            // Every frame collects the cells showing the green material, until the advertisement's
            // collider is enabled, which marks the start of play. The union keeps cells that have
            // already turned back.
            Assert.True(Headless.RunUntil(() =>
            {
                trail.UnionWith(cells.Where(c => c.GetComponent<MeshRenderer>().sharedMaterial == green));
                return adCollider.enabled;
            }));
            Assert.Equal(10, trail.Count);

            // One wrong cell, then the whole trail.
            foreach (Block.HexagonActor cell in cells.Where(c => !trail.Contains(c)).Take(1).Concat(trail))
            {
                // Each tap is one touch for one frame, and the touches are cleared afterwards so
                // the next cell starts a new touch.
                Headless.SetTouches(new Touch { position = Pixel(cell.transform.position) });
                Headless.Frame();
                Headless.SetTouches();
            }
            // The quiz shows once the whole trail has been repeated.
            Assert.True(quiz.activeInHierarchy);
            AnswerCorrectly(quiz);

            AssertDebriefLoaded();
            // 10 cells of 90/10 points, 10 off for the wrong one, 20 for the right answer.
            Assert.Equal(100, result.score);
            AssertCorrectAnswer(result);
        }

        [Fact]
        public void FindTheDifferencesMarksMatchedOneSpotEachScoreTheFoundDifferences()
        {
            // Spots 0 and 1 lie close together, spot 2 just below spot 0, spot 3 apart.
            E.FindDifferencesGame game = new E.FindDifferencesGame
            {
                id = "game-1",
                differences = new List<E.Position>
                {
                    new E.Position { x = 0.5f, y = 0.5f }, new E.Position { x = 0.5f, y = 0.6f },
                    new E.Position { x = 0.5f, y = 0.35f }, new E.Position { x = 0.2f, y = 0.2f }
                }
            };
            GameResult result = Play(E.GameType.FindDifferencesGame, game);
            GameObject scene = Scene();
            FD.TweakValuesHereFindDifferencesGame tweak = Go("TweakValuesHere", scene).AddComponent<FD.TweakValuesHereFindDifferencesGame>();
            tweak.normalTexture = new Texture2D(160, 90);
            tweak.faultyTexture = new Texture2D(160, 90);
            // An empty hint array, so no boost hints take part in the round.
            tweak.boostHintActors = new FD.BoostHintActor[0];
            GameObject image = Resources.Load<GameObject>("Image");
            image.AddComponent<SpriteRenderer>();
            image.AddComponent<BoxCollider2D>();
            Go("GraphicsContainer", scene).AddComponent<FD.ImageController>().imagePrefab = image;
            GameObject marker = Resources.Load<GameObject>("Marker");
            marker.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("marker");
            // The marker collider is 0.04 units square.
            marker.AddComponent<BoxCollider2D>().size = new Vector2(0.04f, 0.04f);
            GameObject markersContainer = Go("MarkersContainer", scene);
            markersContainer.AddComponent<FD.MarkersController>().markerPrefab = marker;
            FD.GameLogic logic = Go("GameLogicContainer", scene).AddComponent<FD.GameLogic>();
            GameTimer timer = TimerContainer(scene);
            // The countdown lives on the timer's object and is also given to the Fertig button, so
            // the two work from the same component.
            FD.Countdown countdown = timer.gameObject.AddComponent<FD.Countdown>();
            GameObject fertig = Go("FertigButton", scene);
            FD.FertigButtonController fertigButton = fertig.AddComponent<FD.FertigButtonController>();
            fertigButton.countdown = countdown;
            fertigButton.boxCollider2D = fertig.AddComponent<BoxCollider2D>();
            fertigButton.spriteRenderer = fertig.AddComponent<SpriteRenderer>();
            // includeInactive is needed here too, because the scene has not been opened yet.
            fertigButton.soundService = scene.GetComponentsInChildren<SoundSystem>(true)[0];
            GameObject touchArea = Go("TouchArea", scene);
            touchArea.AddComponent<FD.UserControls>().gameLogic = logic;

            Open(scene);
            // Two more frames after opening before the image sizes are read below.
            Headless.RunFrames(2);
            // A mark at image point (u, v) is a tap on the upper picture there.
            float width = FD.CoordinatesOfElements.GetWidthOfAdInWorldCoordinates(tweak.faultyTexture);
            float height = FD.CoordinatesOfElements.GetHeightOfAdInWorldCoordinates(tweak.normalTexture);
            float top = FD.CoordinatesOfElements.GetHalfHeightOfTextArea(tweak.normalTexture);
            // Spot 3; two marks each near spots 0 and 1; one mark near spots 0 and 2; one mark on nothing.
            Vector2[] marks = { new Vector2(0.2f, 0.2f), new Vector2(0.55f, 0.55f), new Vector2(0.45f, 0.55f), new Vector2(0.5f, 0.43f), new Vector2(0.85f, 0.85f) };
            foreach (Vector2 mark in marks)
            {
                // u is centred on the picture, and v is flipped and shifted up by the text area's
                // half height. The mark (0.2, 0.2) becomes x = -0.3 * width, y = 0.8 * height +
                // top.
                Vector3 point = new Vector3((mark.x - 0.5f) * width, (1f - mark.y) * height + top, 0);
                // A drag that starts and ends on the same point is a tap.
                Drag(touchArea, point, point);
                Headless.Frame();
            }
            // The Fertig button's sprite is shown once marks have been placed.
            Assert.True(fertigButton.spriteRenderer.enabled);
            // A marker put at a point by code shows its twin where a drag to that point does, on the lower picture.
            FD.MarkerActor[] markers = markersContainer.GetComponents<FD.MarkerActor>();
            Vector3 twin = markers[4].twinMarker.transform.position;
            // Placing marker 4 by code at its original marker's position must give the twin the
            // same height, to three decimals, that the tap gave it.
            markers[4].SetPosition(markers[4].originalMarker.transform.position);
            Assert.Equal(twin.y, markers[4].twinMarker.transform.position.y, 3);
            // The scene is kept across the debrief load, so the marker disposal can still be
            // checked afterwards.
            UnityEngine.Object.DontDestroyOnLoad(scene);
            Headless.Send(fertig, "OnMouseUp");

            AssertDebriefLoaded();
            // Each of the four spots is credited to one mark, which reaches the four needed: 100 points.
            Assert.Equal(100, result.score);
            List<AnsweredPosition> answered = Assert.IsType<PositioningGameAnswer>(result.answer).differences;
            // All five marks are answered, the unmatched one included.
            Assert.Equal(5, answered.Count);
            // Entry 1 holds the fourth mark's point (0.5, 0.43), so the answer list does not
            // simply follow tap order.
            Assert.Equal(0.5f, answered[1].x, 3);
            Assert.Equal(0.43f, answered[1].y, 3);
            Assert.True(result.successful);
            // One marker taken away (the scene was kept past the debrief for it) takes its own two marks only.
            markers[0].Dispose();
            Headless.Frame();
            Assert.True(markersContainer != null);
            // Eight sprite renderers remain under the container after one marker is disposed.
            Assert.Equal(8, markersContainer.GetComponentsInChildren<SpriteRenderer>(true).Length);
        }

        [Fact]
        public void OneHandedBanditReelsStoppedAlignedScoreTheirFullShare()
        {
            GameResult result = Play(E.GameType.OneHandedBanditGame, new E.OneHandedBanditGame { id = "game-1" });
            GameValues values = Assets.MeldeBex.Application.ApplicationHandler.GetJalvariaApplication().gameValues;
            values.oneHandedLevel1RollerSpeed = 1000;
            values.oneHandedBasePoints = 60;
            values.oneHandedLevel1Duration = 6000;
            // An eighth of a turn each frame: a reel passes its aligned position every 8 frames.
            Headless.FrameSeconds = 0.125f;
            Screen.width = 1280;
            Screen.height = 720;
            GameObject scene = Scene();
            OHB.TweakValuesHereOneHandedBanditGame tweak = Go("TweakValuesHere", scene).AddComponent<OHB.TweakValuesHereOneHandedBanditGame>();
            tweak.texture = new Texture2D(160, 90);
            // A linear curve from 0 to 1, used for both the normal and the boosted speed.
            tweak.speedCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
            tweak.boostSpeedCurve = tweak.speedCurve;
            tweak.numberOfSlowDowns = 4;
            Go("UserControls", scene).AddComponent<OHB.UserControls>().tweakValuesHereOneHandedBanditGame = tweak;
            GameObject strip = Resources.Load<GameObject>("Slice");
            strip.AddComponent<MeshRenderer>();
            OHB.SliceController slices = Go("GraphicsContainer", scene).AddComponent<OHB.SliceController>();
            slices.spritePrefab = strip;
            slices.haloController = Go("Halos", scene).AddComponent<OHB.HaloController>();
            Go("SliceActorContainer", scene);
            TimerContainer(scene);
            Go("PointsCalculator", scene).AddComponent<OHB.PointsCalculator>();

            // The player clicks a spinning reel in the frame it shows the picture aligned.
            Open(scene);
            // The reels area spans 10 world units of height times the aspect ratio, minus a margin
            // on each side. At 1280 by 720 with no margin that is about 17.78 units.
            float reelsWidth = 10f * Screen.width / Screen.height * (1f - 2f * tweak.marginPartsWidthFraction);
            for (int frame = 0; frame < 40; frame++)
            {
                // Finds the first reel that is still turning and shows its picture exactly
                // aligned. FirstOrDefault gives 0 when there is none, which is why the reels are
                // counted from 1.
                int reel = Enumerable.Range(1, 3).FirstOrDefault(i => slices.GetIsWheelRotating(i) && slices.coordinatesOfWheels[i] == 0f);
                if (reel != 0)
                {
                    // The click lands at the centre of the reel's third. ((r - 0.5) / 3 - 0.5)
                    // gives -1/3, 0 and +1/3 of the width for reels 1, 2 and 3.
                    Input.mousePosition = Pixel(new Vector3(((reel - 0.5f) / 3f - 0.5f) * reelsWidth, 0, 0));
                    // The button is held for one frame and released after it, so each click stops
                    // one reel.
                    Headless.SetMouseButton(0, true);
                }
                Headless.Frame();
                Headless.SetMouseButton(0, false);
            }
            // All three reels stand still within the 40 frames.
            Assert.DoesNotContain(Enumerable.Range(1, 3), i => slices.GetIsWheelRotating(i));

            AssertDebriefLoaded();
            // (60 + 3 reels * 20) / 3 for each aligned reel.
            Assert.Equal(120, result.score);
            // Each reel stopped with an offset of 0, which matches the aligned clicks.
            Assert.Equal("0,0,0", Assert.IsType<AlignmentGameAnswer>(result.answer).offsets);
            Assert.True(result.successful);
        }

        // The logic's and schedule's tweak values are optional; without them the round starts at once, untimed.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SlingShotStripsFlickedIntoTheLitSlotsCountTriesAndPoints(bool tweakValuesOnLogicAndSchedule)
        {
            GameResult result = Play(E.GameType.SlingShotGame, new E.SlingShotGame { id = "game-1" });
            GameObject scene = Scene();
            Sling.TweakValuesHereSlingShotGame tweak = Go("TweakValuesHere", scene).AddComponent<Sling.TweakValuesHereSlingShotGame>();
            // A portrait texture cut into five strips across.
            tweak.texture = new Texture2D(90, 160);
            tweak.blocksInX = 5;
            tweak.scalingFactorOfBlocks = 0.9f;
            tweak.timeToTweenToTargetPosition = 0.1f;
            GameObject ad = Go("AdImage", scene);
            Sling.BlockCreatorTT creator = ad.AddComponent<Sling.BlockCreatorTT>();
            creator.tweakValuesHereSlingShotGame = tweak;
            creator.meshRenderer = ad.AddComponent<MeshRenderer>();
            creator.blockMaterial = Resources.Load<Material>("Strip");
            creator.holderMaterial = Resources.Load<Material>("LitHolder");
            creator.holderContainer = Go("HolderContainer", scene).transform;
            creator.blockContainer = Go("BlockContainer", scene).transform;
            creator.boostLineActor = Go("BoostLine", scene).AddComponent<Sling.BoostLineActor>();
            GameObject logicContainer = Go("GameLogicContainer", scene);
            Sling.GameLogicTT logic = logicContainer.AddComponent<Sling.GameLogicTT>();
            logic.tweakValuesHereSlingShotGame = tweakValuesOnLogicAndSchedule ? tweak : null;
            logic.blockCreator = creator;
            Sling.GameScheduleTT schedule = logicContainer.AddComponent<Sling.GameScheduleTT>();
            schedule.gameLogic = logic;
            schedule.tweakValuesHereSlingShotGame = tweakValuesOnLogicAndSchedule ? tweak : null;
            schedule.blockContainer = creator.blockContainer.gameObject;
            CounterTextController counter = Counter(scene, schedule);
            schedule.counterText = counter.gameObject;
            schedule.gameTimer = TimerContainer(scene);
            creator.gameSchedule = schedule;
            creator.gameLogic = logic;

            Open(scene);
            // The countdown only runs when the tweak values are present.
            if (tweakValuesOnLogicAndSchedule)
            {
                CountDown(counter);
            }
            Sling.BlockActorTT[] strips = creator.blockContainer.GetComponentsInChildren<Sling.BlockActorTT>();
            // Waits for the strips to settle before the first flick.
            Assert.True(Headless.RunUntil(() => strips.All(s => !s.GetMovingToTargetPosition())));

            // The player flicks the strip of the lit top slot; the first time a wrong strip, the second time
            // grabbing it below its middle.
            List<int> seenOrder = new List<int>();
            for (int step = 0; step < 5; step++)
            {
                // The lit slot is the top-row holder, j 1, that shows the lit material. Single
                // fails if none is lit or more than one is.
                int lit = Enumerable.Range(0, 5).Single(i =>
                    GameObject.Find("i: " + i + ", j: 1").GetComponent<MeshRenderer>().sharedMaterial == creator.holderMaterial);
                seenOrder.Add(lit);
                if (step == 0)
                {
                    // The first step throws a wrong strip once, which is the miss.
                    Flick(strips.First(s => s.GetCorrectIndex() != lit));
                }
                // Step 1 grabs the strip one unit below its middle, and the other steps grab it at
                // the middle.
                Flick(strips.Single(s => s.GetCorrectIndex() == lit), step == 1 ? 1f : 0f);
            }
            // The last sound played is right_vs2.
            Assert.Equal("right_vs2", GameObject.Find("SoundHolder").GetComponent<AudioSource>().lastOneShot.name);

            AssertDebriefLoaded();
            // 5 strips of 20 points, 10 off for the miss.
            Assert.Equal(90, result.score);
            SelectingGameAnswer answer = Assert.IsType<SelectingGameAnswer>(result.answer);
            // The order answer lists the slots in the order they were lit.
            Assert.Equal(string.Join(",", seenOrder), answer.order);
            // The miss counts as an extra try for the first strip only: 2,1,1,1,1.
            Assert.Equal("2,1,1,1,1", answer.tries);
            Assert.True(result.successful);
        }

        // A drag upwards by more than half the strip's height is a throw, wherever the strip was grabbed.
        private static void Flick(Sling.BlockActorTT strip, float grabBelowMiddle = 0f)
        {
            Vector3 from = strip.transform.position - new Vector3(0, grabBelowMiddle, 0);
            // The drag goes 1.2 units straight up from the grab point.
            Drag(strip.gameObject, from, from + new Vector3(0, 1.2f, 0));
            Headless.RunUntil(() => !strip.GetMovingToTargetPosition());
        }

        [Fact]
        public void RubberGameGlassWipedThenTheQuizAnsweredScoresTheWipedShare()
        {
            GameResult result = Play(E.GameType.RubberGame, new E.RubberGame { id = "game-1", question = Question() });
            GameValues values = Assets.MeldeBex.Application.ApplicationHandler.GetJalvariaApplication().gameValues;
            values.rubberLevel1Area = 0.3;
            values.rubberLevel1Duration = 2000;
            Screen.width = 1280;
            Screen.height = 720;
            GameObject scene = Scene();
            Rubber.TweakValuesHereRubberGame tweak = Go("TweakValuesHere", scene).AddComponent<Rubber.TweakValuesHereRubberGame>();
            tweak.texture = new Texture2D(160, 90);
            Go("BlurredImageCreatorCamera", scene).AddComponent<BlurredImageCreator>();
            GameObject steam = Go("SteamImage", scene);
            Rubber.SteamWiper wiper = steam.AddComponent<Rubber.SteamWiper>();
            wiper.tweakValuesHereRubberGame = tweak;
            wiper.meshRenderer = steam.AddComponent<MeshRenderer>();
            wiper.clearImageGameObject = Go("ClearImage", scene);
            wiper.clearImageGameObject.AddComponent<MeshRenderer>();
            GameObject quiz = Quiz(scene);
            Rubber.GameFlowController flow = Go("GameFlow", scene).AddComponent<Rubber.GameFlowController>();
            flow.gameTimer = TimerContainer(scene);
            flow.ourCamera = scene.GetComponentsInChildren<Camera>(true)[0];
            flow.boostGameObject = Go("Boost", scene);

            // The question shows for 3 s, then the glass may be wiped until the timer ends.
            Open(scene);
            // The question hides before wiping is allowed.
            Assert.True(Headless.RunUntil(() => !quiz.activeSelf));
            // Mouse down at x -9, then one unit per frame from -8 to 9 along y 0. At 16:9 the
            // screen's half width is 5 * 1280 / 720, about 8.89 units, so the sweep crosses the
            // whole glass.
            Input.mousePosition = Pixel(new Vector3(-9f, 0, 0));
            Headless.SetMouseButton(0, true);
            for (float x = -8f; x <= 9f; x += 1f)
            {
                Headless.Frame();
                Input.mousePosition = Pixel(new Vector3(x, 0, 0));
            }
            Headless.SetMouseButton(0, false);
            // The quiz returns once the timer ends.
            Assert.True(Headless.RunUntil(() => quiz.activeSelf));
            AnswerCorrectly(quiz);

            AssertDebriefLoaded();
            // All the glass wiped: 80 base points, times 1.2 for the right answer.
            Assert.Equal(96, result.score);
            AssertCorrectAnswer(result);
        }

        // The rubber game's timer sits in a side strip: on the right as drawn, on the left (LandscapeRight) upside down.
        [Fact]
        public void RubberGameTimerOnTheLeftSideIsMirroredUpsideDown()
        {
            World.Fresh();
            Screen.width = 1280;
            Screen.height = 720;
            // LandscapeRight puts the timer strip on the left.
            Screen.orientation = ScreenOrientation.LandscapeRight;
            GameObject scene = Scene();
            GameTimer timer = TimerContainer(scene);
            // The sprite goes on the first renderer found, the background.
            timer.GetComponentsInChildren<SpriteRenderer>(true)[0].sprite = Resources.Load<Sprite>("timer");
            Go("TimerPlacer", scene).AddComponent<CameraControllerToFitTimerRubberGame>().timerTransform = timer.transform;

            Open(scene);
            // A negative y scale draws the timer upside down, and a positive x scale means it is
            // not flipped sideways.
            Assert.True(timer.transform.localScale.x > 0 && timer.transform.localScale.y < 0);
            // Switching to LandscapeLeft makes both scales positive again on the very next frame.
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Headless.Frame();
            Assert.True(timer.transform.localScale.x > 0 && timer.transform.localScale.y > 0);
        }

        [Fact]
        public void SpotWatchedThenTheQuizAnsweredRightScoresTheSpotPoints()
        {
            // The spot is the only game given a media path.
            GameResult result = Play(E.GameType.SpotGame, new E.SpotGame { id = "game-1", question = Question() }, "/media/spot.mp4");
            Screen.width = 1280;
            Screen.height = 720;
            GameObject scene = Scene();
            Go("TweakValuesHere", scene).AddComponent<Spot.TweakValuesHereSpotGame>();
            GameObject video = Go("Video", scene);
            MediaPlayerCtrl player = video.AddComponent<MediaPlayerCtrl>();
            VideoPlayingLogic videoLogic = video.AddComponent<VideoPlayingLogic>();
            videoLogic.scrMedia = player;
            videoLogic.background = Go("Background", scene);
            GameObject quiz = Quiz(scene);
            Spot.GameLogicSpotGame logic = Go("GameLogicContainer", scene).AddComponent<Spot.GameLogicSpotGame>();
            logic.gameTimer = TimerContainer(scene);
            videoLogic.gameLogicSpotGame = logic;

            // The stand-in player ends the spot at once; the quiz then shows.
            Open(scene);
            Assert.True(Headless.RunUntil(() => quiz.activeInHierarchy && !video.activeSelf));
            Assert.Equal("file:///media/spot.mp4", player.m_strFileName);
            // One frame passes between the quiz showing and the answer.
            Headless.Frame();
            AnswerCorrectly(quiz);

            AssertDebriefLoaded();
            // A watched spot with the right answer scores 100.
            Assert.Equal(100, result.score);
            AssertCorrectAnswer(result);
        }

        [Fact]
        public void MemoryGameCardPairsTurnedScoreThePairsWithFailedAttemptsPastTheFreeOnes()
        {
            GameResult result = Play(E.GameType.MatchMakingMemoryGame, new E.MatchMakingMemoryGame { id = "game-1" });
            Screen.width = 1280;
            Screen.height = 720;
            GameObject scene = Scene();
            GameObject table = Go("Cards", scene);
            MMMG.GameStateController state = table.AddComponent<MMMG.GameStateController>();
            state.cardMaterial = Resources.Load<Material>("CardFront");
            state.cardBackMaterial = Resources.Load<Material>("CardBack");

            // All cards show their picture part at the start; the player remembers which two are alike.
            Open(scene);
            MMMG.CardController[] cards = table.GetComponentsInChildren<MMMG.CardController>();
            // Twenty cards, which makes the ten pairs asserted below.
            Assert.Equal(20, cards.Length);
            // Each card's material is recorded while all cards are uncovered, so pairs can be
            // found after they turn face down.
            Dictionary<MMMG.CardController, Material> faces = cards.ToDictionary(c => c, c => c.GetComponent<MeshRenderer>().sharedMaterial);
            // Play starts once every card has turned face down.
            Assert.True(Headless.RunUntil(() => cards.All(c => !c.IsUncovered())));

            // Three failed attempts, one more than the free two, then every pair.
            for (int i = 0; i < 3; i++)
            {
                MMMG.CardController first = cards[i];
                Headless.Send(first.gameObject, "OnMouseDown");
                // The first card with a different material is turned next to card i, so each of
                // the three tries fails.
                Headless.Send(cards.First(c => faces[c] != faces[first]).gameObject, "OnMouseDown");
                // Waits for both cards to turn back before the next try.
                Assert.True(Headless.RunUntil(() => cards.All(c => !c.IsUncovered())));
            }
            // Grouping by material gives the ten pairs, and both cards of each pair are turned one
            // after the other.
            foreach (IGrouping<Material, MMMG.CardController> pair in cards.GroupBy(c => faces[c]))
            {
                foreach (MMMG.CardController card in pair)
                {
                    Headless.Send(card.gameObject, "OnMouseDown");
                }
            }

            AssertDebriefLoaded();
            Assert.Equal(200 - 30, result.score);
            PairingGameAnswer answer = Assert.IsType<PairingGameAnswer>(result.answer);
            Assert.Equal(10, answer.amountOfPairs);
            Assert.Equal(3, answer.failedAttempts);
            // Thirteen attempts in total: the ten pairs plus the three failed tries.
            Assert.Equal(13, answer.totalAttempts);
            Assert.Equal(10, answer.pairs.Split(',').Length);
            // The round is marked unsuccessful even though every pair was found.
            Assert.False(result.successful);
        }
    }
}
