/*
 * Tests the tutorial sequence kept by the TutorialMaster singleton against a fresh engine and an
 * empty data folder. It is driven three ways: by calling the master directly to walk a fresh
 * player through every tutorial, by building tutorial panels with TutorialPanelController and
 * pressing a JumpToNextStepScript, and by merging server progress from start responses. Progress
 * lives in the application state's PlayerTutorial and is checked again after the state is reset
 * and reloaded from disk, which shows it was written there. Each test calls Fresh first, so no
 * progress or queued action from another test is seen.
 */
using System;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.TutorialManager;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.principal.player;
using com.jalvaria.core.entities.tutorial;
using UnityEngine;

namespace Game.Tests
{
    public class TutorialTests
    {
        // A clean engine, an empty data folder and an empty application state, plus the
        // always-present object that the actors run their coroutines on.
        private static void Fresh()
        {
            World.Fresh();
            World.Tagged("ImmortalMonobehaviour").AddComponent<ImmortalMonoBehaviour>();
        }

        [Fact]
        public void FreshPlayerRunsThroughTheTutorialsInTheOrderTheActorsGive()
        {
            Fresh();
            // These are the eleven tutorials a fresh player gets; the master must produce exactly
            // this order, skipping none.
            TutorialType[] expected =
            {
                TutorialType.NavigationTutorial, TutorialType.CoinTutorial, TutorialType.Quest1Tutorial,
                TutorialType.EmergencyTutorial, TutorialType.Debrief1Tutorial, TutorialType.Quest2Tutorial,
                TutorialType.Debrief2Tutorial, TutorialType.LotteryTutorial, TutorialType.ShopTutorial1,
                TutorialType.ShopTutorial2, TutorialType.ShopTutorial3
            };

            foreach (TutorialType type in expected)
            {
                TutorialMaster tm = TutorialMaster.getInstance();
                Assert.Equal(type, tm.GetCurrentTutorialType());
                // Each tutorial stands at step 0 before it is activated.
                Assert.Equal(0, tm.GetCurrentTutorialStep());
                Assert.False(TutorialMaster.IsTutorialFinishedOrNotAllowed(type));

                // What a panel controller of this type does when shown, then its last step.
                tm.ActivateNextTutorial();
                // Passing step 2 of length 2 completes the tutorial, as the finished check right
                // after proves.
                tm.IncreaseTutorialStep(type, 2, 2);

                Assert.True(TutorialMaster.IsTutorialFinishedOrNotAllowed(type));
            }

            Assert.Equal(TutorialType.Finished, TutorialMaster.getInstance().GetCurrentTutorialType());
            PlayerTutorial progress = ApplicationHandler.GetJalvariaApplication().playerTutorial;
            Assert.True(progress.navigationTutorial.finishedOn.HasValue);
            Assert.True(progress.afterGame1Tutorial.finishedOn.HasValue);
            Assert.True(progress.afterGame2Tutorial.finishedOn.HasValue);
            Assert.True(progress.shopTutorial3.startedOn.HasValue);
            // The lottery tutorial keeps the step value 2 that was passed to IncreaseTutorialStep.
            Assert.Equal(2, progress.lotteryTutorial.lastStep);

            // The progress was saved with the application state.
            ApplicationHandler.ResetJalvariaApplication();
            ApplicationHandler.LoadJalvariaApplicationFromHardDisk();
            // After reload the current type still reads Finished from the loaded progress.
            Assert.True(TutorialMaster.IsTutorialFinished(TutorialType.ShopTutorial3));
            Assert.Equal(TutorialType.Finished, TutorialMaster.getInstance().GetCurrentTutorialType());
        }

        [Fact]
        public void SwitchingTutorialsOffFinishesNothingAndHidesThePanels()
        {
            Fresh();
            // A single navigation panel with two steps, built inactive so the controller's fields
            // are set before its Awake and OnEnable run.
            GameObject root = new GameObject("NavigationTutorialRoot");
            GameObject panel = new GameObject("NavigationTutorialPanel");
            panel.SetActive(false);
            panel.transform.SetParent(root.transform, false);
            panel.tag = "Tutorial";
            GameObject step0 = new GameObject("Step0");
            GameObject step1 = new GameObject("Step1");
            step0.transform.SetParent(panel.transform, false);
            step1.transform.SetParent(panel.transform, false);
            TutorialPanelController controller = panel.AddComponent<TutorialPanelController>();
            controller.tutorialType = TutorialType.NavigationTutorial;
            controller.stepPanelsToActivate = new[]
            {
                new TutorialPanelController.Panel { panelsOfThisStep = new[] { step0 } },
                new TutorialPanelController.Panel { panelsOfThisStep = new[] { step1 } }
            };
            controller.stepPanelsToBringToFront = new TutorialPanelController.Panel[0];
            panel.SetActive(true);
            // After one frame the controller is registered with the master and only step 0 is
            // shown.
            Headless.Frame();

            Assert.Same(controller, TutorialMaster.GetTutorialPanelController(TutorialType.NavigationTutorial));
            Assert.Equal(2, TutorialMaster.GetLengthOfTutorial(TutorialType.NavigationTutorial));
            Assert.True(step0.activeSelf);
            Assert.False(step1.activeSelf);

            // Switching off removes the overlay by the next frame.
            TutorialMaster.SetTutorialDisabled(true);
            Headless.Frame();

            // root == null uses Unity's overloaded equality, which is true for a destroyed object
            // even though the C# reference is still held; Assert.Null would check the reference
            // itself.
            Assert.True(root == null);
            Assert.Null(TutorialMaster.GetTutorialPanelController(TutorialType.NavigationTutorial));
            Assert.True(Config.HideTutorial());
            // Switched off, the navigation tutorial counts as not allowed yet not finished. No
            // finishedOn is written for it or for the next tutorial, and the current type stays
            // NavigationTutorial.
            Assert.True(TutorialMaster.IsTutorialFinishedOrNotAllowed(TutorialType.NavigationTutorial));
            Assert.False(TutorialMaster.IsTutorialFinished(TutorialType.NavigationTutorial));
            PlayerTutorial progress = ApplicationHandler.GetJalvariaApplication().playerTutorial;
            Assert.False(progress.navigationTutorial.finishedOn.HasValue);
            Assert.False(progress.coinTutorial.finishedOn.HasValue);
            Assert.Equal(TutorialType.NavigationTutorial, TutorialMaster.getInstance().GetCurrentTutorialType());

            // The switch is stored, and switching back on resumes where the player was.
            ApplicationHandler.ResetJalvariaApplication();
            ApplicationHandler.LoadJalvariaApplicationFromHardDisk();
            Assert.True(ApplicationHandler.GetJalvariaApplication().hideTutorial);
            TutorialMaster.SetTutorialDisabled(false);
            Assert.False(Config.HideTutorial());
            // Switching back on makes it allowed again and still unfinished, since its progress
            // was never touched.
            Assert.False(TutorialMaster.IsTutorialFinishedOrNotAllowed(TutorialType.NavigationTutorial));
        }

        [Fact]
        public void CombineKeepsTheFurtherProgressOfEachTutorial()
        {
            Fresh();
            DateTime day = new DateTime(2017, 5, 1);
            NavigationTutorial serverNavigation = new NavigationTutorial { lastStep = 1, startedOn = day, finishedOn = day };
            CoinTutorial serverCoin = new CoinTutorial { lastStep = 1, startedOn = day };
            Quest1Tutorial serverQuest1 = new Quest1Tutorial { lastStep = 4, startedOn = day };
            LotteryTutorial serverLottery = new LotteryTutorial();
            PlayerTutorial server = new PlayerTutorial
            {
                navigationTutorial = serverNavigation, coinTutorial = serverCoin,
                quest1Tutorial = serverQuest1, lotteryTutorial = serverLottery
            };
            CoinTutorial localCoin = new CoinTutorial { lastStep = 3, startedOn = day };
            Quest1Tutorial localQuest1 = new Quest1Tutorial { lastStep = 2, startedOn = day, finishedOn = day };
            AfterGame1Tutorial localDebrief1 = new AfterGame1Tutorial { lastStep = 1, startedOn = day };
            PlayerTutorial local = new PlayerTutorial
            {
                navigationTutorial = new NavigationTutorial { lastStep = 2, startedOn = day },
                coinTutorial = localCoin, quest1Tutorial = localQuest1, afterGame1Tutorial = localDebrief1,
                lotteryTutorial = new LotteryTutorial()
            };

            // Per tutorial the merge returns one of the two instances, not a copy. A finished one
            // wins over a higher step: server navigation at step 1 beats local step 2, and local
            // quest 1 at step 2 beats server step 4. Otherwise the higher step wins, as with local
            // coin at 3 over server at 1. An object present on one side only is taken from that
            // side, and between two empty lottery objects the server's is kept.
            PlayerTutorial merged = TutorialMaster.CombinePlayerTutorialLocalAndServer(local, server);

            Assert.Same(serverNavigation, merged.navigationTutorial);
            Assert.Same(localCoin, merged.coinTutorial);
            Assert.Same(localQuest1, merged.quest1Tutorial);
            Assert.Same(localDebrief1, merged.afterGame1Tutorial);
            Assert.Same(serverLottery, merged.lotteryTutorial);
            // A tutorial absent on both sides stays null.
            Assert.Null(merged.shopTutorial3);

            // Without local progress (first start) the server's is taken as it is.
            PlayerTutorial only = new PlayerTutorial { coinTutorial = new CoinTutorial { lastStep = 2, startedOn = day } };
            // A null local side returns the server object itself, not a copy.
            Assert.Same(only, TutorialMaster.CombinePlayerTutorialLocalAndServer(null, only));
        }

        [Fact]
        public void StartResponseMergesTheServerProgressIntoTheLocalOne()
        {
            Fresh();
            DateTime day = new DateTime(2017, 5, 1);
            // First start: nothing local yet.
            ApplicationHandler.HandleStartResponse(new StartResponse
            {
                appSession = new AppSession { sessionId = "s1" },
                playerTutorial = new PlayerTutorial { navigationTutorial = new NavigationTutorial { lastStep = 1, startedOn = day } }
            });
            Assert.Equal(TutorialType.NavigationTutorial, TutorialMaster.getInstance().GetCurrentTutorialType());
            Assert.Equal(1, TutorialMaster.getInstance().GetCurrentTutorialStep());

            // The navigation tutorial is finished on this device; the server has not seen it yet.
            TutorialMaster.getInstance().IncreaseTutorialStep(TutorialType.NavigationTutorial, 2, 2);
            ApplicationHandler.HandleStartResponse(new StartResponse
            {
                appSession = new AppSession { sessionId = "s2" },
                playerTutorial = new PlayerTutorial { navigationTutorial = new NavigationTutorial { lastStep = 1, startedOn = day } }
            });

            Assert.True(TutorialMaster.IsTutorialFinished(TutorialType.NavigationTutorial));
            Assert.Equal(TutorialType.CoinTutorial, TutorialMaster.getInstance().GetCurrentTutorialType());
        }
            // Job 20: a fresh player's tutorials as the panels run them: the navigation panel is shown and
        // its step button pressed to its end, then the coin panel, whose actor plays the coin particles.
        [Fact]
        public void TutorialPanelsRunTheirStepsThroughTheActorsToTheNextTutorial()
        {
            Fresh();
            // Cleared first so that, after the first step press, the assertion shows the tutorial
            // turned scrolling back on.
            CanvasManager.EnableScrollingWhenUIisTouched = false;
            World.Tagged("FullScreenCanvases").AddComponent<SoundSystem>();
            GameObject coinContainer = new GameObject("CoinTutorialContainer");
            // The particles sit on an inactive object and are stopped, so playing after the first
            // coin step can only come from the tutorial.
            GameObject sparkle = new GameObject("Sparkle");
            sparkle.SetActive(false);
            sparkle.transform.SetParent(coinContainer.transform, false);
            ParticleSystem particles = sparkle.AddComponent<ParticleSystem>();
            // No field of the step button is set, and the same button is pressed for both panels.
            JumpToNextStepScript stepButton = new GameObject("NextStepButton").AddComponent<JumpToNextStepScript>();

            GameObject[] navigationSteps = ShowPanel(TutorialType.NavigationTutorial, 2);
            Assert.True(navigationSteps[0].activeSelf);
            stepButton.JumpToNextStep();
            Assert.True(navigationSteps[1].activeSelf && !navigationSteps[0].activeSelf);
            Assert.True(CanvasManager.EnableScrollingWhenUIisTouched);
            stepButton.JumpToNextStep();
            // The last press ends the tutorial; after one frame no Tutorial-tagged object remains.
            Headless.Frame();
            Assert.Null(GameObject.FindGameObjectWithTag("Tutorial"));
            Assert.True(TutorialMaster.IsTutorialFinished(TutorialType.NavigationTutorial));
            Assert.Equal(TutorialType.CoinTutorial, TutorialMaster.getInstance().GetCurrentTutorialType());

            // Cleared again so the coin tutorial must turn scrolling back on by itself.
            CanvasManager.EnableScrollingWhenUIisTouched = false;
            GameObject[] coinSteps = ShowPanel(TutorialType.CoinTutorial, 3);
            stepButton.JumpToNextStep();
            // The particles are not started during the press but within the next frame.
            Assert.False(particles.isPlaying);
            Headless.Frame();
            Assert.True(particles.isPlaying);
            Assert.True(coinSteps[1].activeSelf);
            stepButton.JumpToNextStep();
            // Two more presses reach the end of the three steps, which stores lastStep 3, as
            // checked after reload.
            stepButton.JumpToNextStep();
            Headless.Frame();
            Assert.Null(GameObject.FindGameObjectWithTag("Tutorial"));
            Assert.True(CanvasManager.EnableScrollingWhenUIisTouched);
            Assert.Equal(TutorialType.Quest1Tutorial, TutorialMaster.getInstance().GetCurrentTutorialType());

            // The progress was saved with the application state.
            ApplicationHandler.ResetJalvariaApplication();
            ApplicationHandler.LoadJalvariaApplicationFromHardDisk();
            PlayerTutorial progress = ApplicationHandler.GetJalvariaApplication().playerTutorial;
            Assert.True(progress.navigationTutorial.finishedOn.HasValue);
            Assert.True(progress.coinTutorial.startedOn.HasValue && progress.coinTutorial.finishedOn.HasValue);
            Assert.Equal(3, progress.coinTutorial.lastStep);
            Assert.Equal(TutorialType.Quest1Tutorial, TutorialMaster.getInstance().GetCurrentTutorialType());
            Assert.Empty(Headless.Errors);
        }

        // Job 20, the gender question: the answer waits on disk as a TutorialGenderAction to be sent.
        [Fact]
        public void GenderQuestionQueuesTheAnswer()
        {
            Fresh();
            // The session id is set so that the queued action can be shown to carry it.
            ApplicationHandler.GetJalvariaApplication().sessionId = "session-1";

            new GameObject("GenderQuestion").AddComponent<UpdateGenderTutorial>().SetGenderToFemale();

            TutorialGenderAction action = Assert.IsType<TutorialGenderAction>(
                Assert.Single(PersistencyService.LoadAllAbstractAppActionsFromHardDisk().abstractAppActions));
            Assert.Equal(Sex.FEMALE, action.gender);
            Assert.Equal("session-1", action.sessionId);
        }

        /// <summary>A tutorial overlay as its scene holds it: a root with the "Tutorial"-tagged panel and
        /// one child a step, shown; returns the step objects.</summary>
        private static GameObject[] ShowPanel(TutorialType type, int length)
        {
            GameObject root = new GameObject(type + "Root");
            GameObject panel = new GameObject(type + "Panel");
            // The panel is created inactive so the controller's type and steps are set before
            // Unity runs its Awake and OnEnable.
            panel.SetActive(false);
            panel.tag = "Tutorial";
            panel.transform.SetParent(root.transform, false);
            GameObject[] steps = new GameObject[length];
            TutorialPanelController controller = panel.AddComponent<TutorialPanelController>();
            controller.tutorialType = type;
            controller.stepPanelsToActivate = new TutorialPanelController.Panel[length];
            controller.stepPanelsToBringToFront = new TutorialPanelController.Panel[0];
            for (int i = 0; i < length; i++)
            {
                steps[i] = new GameObject("Step" + i);
                steps[i].transform.SetParent(panel.transform, false);
                // Each step holds exactly one game object, the child created for it.
                controller.stepPanelsToActivate[i].panelsOfThisStep = new[] { steps[i] };
            }
            panel.SetActive(true);
            // One frame after activation lets the controller register and show its first step
            // before the caller presses anything.
            Headless.Frame();
            return steps;
        }
    }
}
