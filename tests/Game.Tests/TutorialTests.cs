using System;
using System.IO;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.TutorialManager;
using Assets.MeldeBex.Utils;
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
            Headless.Reset();
            Headless.PersistentDataPath = Path.Combine(Path.GetTempPath(), "tutorial-tests-" + Guid.NewGuid().ToString("N"));
            ApplicationHandler.ResetJalvariaApplication();
            GameObject immortal = new GameObject("ImmortalMonobehaviour");
            immortal.tag = "ImmortalMonobehaviour";
            immortal.AddComponent<ImmortalMonoBehaviour>();
        }

        [Fact]
        public void FreshPlayerRunsThroughTheTutorialsInTheOrderTheActorsGive()
        {
            Fresh();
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
                Assert.Equal(0, tm.GetCurrentTutorialStep());
                Assert.False(TutorialMaster.IsTutorialFinishedOrNotAllowed(type));

                // What a panel controller of this type does when shown, then its last step.
                tm.ActivateNextTutorial();
                tm.IncreaseTutorialStep(type, 2, 2);

                Assert.True(TutorialMaster.IsTutorialFinishedOrNotAllowed(type));
            }

            Assert.Equal(TutorialType.Finished, TutorialMaster.getInstance().GetCurrentTutorialType());
            PlayerTutorial progress = ApplicationHandler.GetJalvariaApplication().playerTutorial;
            Assert.True(progress.navigationTutorial.finishedOn.HasValue);
            Assert.True(progress.afterGame1Tutorial.finishedOn.HasValue);
            Assert.True(progress.afterGame2Tutorial.finishedOn.HasValue);
            Assert.True(progress.shopTutorial3.startedOn.HasValue);
            Assert.Equal(2, progress.lotteryTutorial.lastStep);

            // The progress was saved with the application state.
            ApplicationHandler.ResetJalvariaApplication();
            ApplicationHandler.LoadJalvariaApplicationFromHardDisk();
            Assert.True(TutorialMaster.IsTutorialFinished(TutorialType.ShopTutorial3));
            Assert.Equal(TutorialType.Finished, TutorialMaster.getInstance().GetCurrentTutorialType());
        }

        [Fact]
        public void SwitchingTutorialsOffFinishesNothingAndHidesThePanels()
        {
            Fresh();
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
            Headless.Frame();

            Assert.Same(controller, TutorialMaster.GetTutorialPanelController(TutorialType.NavigationTutorial));
            Assert.Equal(2, TutorialMaster.GetLengthOfTutorial(TutorialType.NavigationTutorial));
            Assert.True(step0.activeSelf);
            Assert.False(step1.activeSelf);

            TutorialMaster.SetTutorialDisabled(true);
            Headless.Frame();

            Assert.True(root == null);
            Assert.Null(TutorialMaster.GetTutorialPanelController(TutorialType.NavigationTutorial));
            Assert.True(Config.HideTutorial());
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

            PlayerTutorial merged = TutorialMaster.CombinePlayerTutorialLocalAndServer(local, server);

            Assert.Same(serverNavigation, merged.navigationTutorial);
            Assert.Same(localCoin, merged.coinTutorial);
            Assert.Same(localQuest1, merged.quest1Tutorial);
            Assert.Same(localDebrief1, merged.afterGame1Tutorial);
            Assert.Same(serverLottery, merged.lotteryTutorial);
            Assert.Null(merged.shopTutorial3);

            // Without local progress (first start) the server's is taken as it is.
            PlayerTutorial only = new PlayerTutorial { coinTutorial = new CoinTutorial { lastStep = 2, startedOn = day } };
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
    }
}
