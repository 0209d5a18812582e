/*
 * Tracks which tutorial the player is on and at which step, keeps that progress in the
 * application's PlayerTutorial and saves it to disk after each change. getInstance keeps one
 * master per PlayerTutorial object. The constructor works out the current type from the finishedOn
 * stamps and resumes at that tutorial's lastStep. ActivateNextTutorial starts the current tutorial
 * and builds its actor, and IncreaseTutorialStep passes each step to that actor; at the last step
 * FinishTutorial and IncreaseTutorialType move on to the next tutorial. The static helpers find
 * live TutorialPanelController objects by the "Tutorial" tag, and
 * CombinePlayerTutorialLocalAndServer merges two progress records entry by entry.
 */
using System;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.TutorialManager.Actors;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.entities.principal.player;
using com.jalvaria.core.entities.tutorial;
using UnityEngine;

namespace Assets.MeldeBex.TutorialManager
{
    /// <summary>
    /// Keeps the current tutorial type and step over the application's PlayerTutorial, builds the
    /// actor of the current type and hands it each step. The Debrief tutorials are stored as
    /// afterGame1Tutorial/afterGame2Tutorial; EmergencyTutorial is not stored at all.
    /// </summary>
    class TutorialMaster
    {
        /// <summary>
        /// Rebuilt by getInstance; the static helpers reach the progress only through it.
        /// </summary>
        private static TutorialMaster instance;

        /// <summary>
        /// Compared by reference in getInstance; every read and write of progress goes to this
        /// object, the one held by the application.
        /// </summary>
        private readonly PlayerTutorial playerTutorial;
        /// <summary>
        /// Lives only in this object; a new master works it out again from the finishedOn stamps
        /// rather than reading it back.
        /// </summary>
        private TutorialType currentType;
        /// <summary>
        /// Mirrors the current entity's lastStep through SetStep; for types without an entity it
        /// exists only here.
        /// </summary>
        private int currentStep;
        /// <summary>
        /// Null until ActivateNextTutorial or SetActiveTutorialActor builds one; after
        /// IncreaseTutorialType it can still belong to the previous type, because that method does
        /// not rebuild it.
        /// </summary>
        private TutorialActor activeActor;

        private TutorialMaster(PlayerTutorial playerTutorial)
        {
            this.playerTutorial = playerTutorial;
            // Resumes after the furthest finished tutorial; one left unfinished before it stays behind.
            currentType = TutorialType.NavigationTutorial;
            // Walks every type in enum order below Finished and keeps the last finished one, so
            // finishing the type just before Finished leaves currentType at Finished.
            for (TutorialType type = TutorialType.NavigationTutorial; type < TutorialType.Finished; type++)
            {
                if (GetTutorial(playerTutorial, type).finishedOn.HasValue)
                {
                    currentType = type + 1;
                }
            }
            Tutorial tutorial = GetTutorial(playerTutorial, currentType);
            // Finished and the other types without an entity have no stored step and start at 0.
            currentStep = tutorial != null ? tutorial.lastStep : 0;
        }

        /// <summary>
        /// A new master is made whenever the application state holds another PlayerTutorial
        /// (loaded, merged with the server's or reset).
        /// </summary>
        public static TutorialMaster getInstance()
        {
            // Every call reads the application's PlayerTutorial again, so a replaced record is
            // picked up on the next access; the old master and its actor are dropped.
            if (instance == null || instance.playerTutorial != GetPlayerTutorial())
            {
                instance = new TutorialMaster(GetPlayerTutorial());
            }
            return instance;
        }

        public TutorialType GetCurrentTutorialType()
        {
            return currentType;
        }

        public int GetCurrentTutorialStep()
        {
            return currentStep;
        }

        /// <summary>
        /// Moves on if the current tutorial is already finished, then marks the current one started
        /// and builds its actor.
        /// </summary>
        public void ActivateNextTutorial()
        {
            // A finished current tutorial is skipped first, so the start stamp and actor below
            // belong to the tutorial that follows it.
            if (IsTutorialFinished(currentType))
            {
                IncreaseTutorialType(currentType);
            }

            Tutorial tutorial = GetTutorial(playerTutorial, currentType);
            // startedOn is set only once; later calls keep the first stamp and skip the save.
            if (tutorial != null && !tutorial.startedOn.HasValue)
            {
                tutorial.startedOn = DateTime.Now;
                ApplicationHandler.SaveJalvariaApplicationToHardDisk();
            }

            // Repeated calls keep the same actor and its progress; a new one is made only when
            // none exists or the type has moved on, and it starts at the stored step.
            if (activeActor == null || activeActor.type != currentType)
            {
                SetActiveTutorialActor(currentType, currentStep);
            }
        }

        /// <summary>
        /// Stores the new step and hands it to the actor; a step at or past the length finishes the
        /// tutorial and moves to the next type.
        /// </summary>
        public void IncreaseTutorialStep(TutorialType type, int newStep, int length)
        {
            // Steps reported by a tutorial that is no longer current are dropped without a save.
            if (type != currentType)
            {
                return;
            }

            // The step is stored as given, even when it is lower than before, and is saved before
            // the actor hears of it.
            SetStep(newStep);
            ApplicationHandler.SaveJalvariaApplicationToHardDisk();

            if (activeActor != null && activeActor.type == type)
            {
                activeActor.OnIncreaseStep(newStep);
            }

            // currentType is tested again, so if it changed during the actor's OnIncreaseStep, the
            // finish and advance are skipped. Example with length 5: newStep 4 only stores the
            // step, while newStep 5 or more finishes the tutorial and moves on.
            if (newStep >= length && currentType == type)
            {
                FinishTutorial(type);
                IncreaseTutorialType(type);
            }
        }

        /// <summary>
        /// The next type is the one the actor names, else the first unfinished one after this.
        /// </summary>
        public void IncreaseTutorialType(TutorialType type)
        {
            // Only the current type can advance; stale calls return without any change.
            if (type != currentType)
            {
                return;
            }

            TutorialType nextType = TutorialType.None;
            // The actor's choice is asked for only when the actor belongs to this type.
            if (activeActor != null && activeActor.type == type)
            {
                nextType = activeActor.GetNextTutorialType();
            }
            if (nextType == TutorialType.None)
            {
                // The search starts after this type; from Finished or any later value it wraps to
                // NavigationTutorial. When nothing is unfinished the result is Finished.
                nextType = GetFirstUnfinishedTutorialType(type < TutorialType.Finished ? type + 1 : TutorialType.NavigationTutorial);
            }

            currentType = nextType;
            Tutorial tutorial = GetTutorial(playerTutorial, nextType);
            // The new type resumes at its stored step, or at 0 without an entity; its actor is
            // built by the next ActivateNextTutorial.
            currentStep = tutorial != null ? tutorial.lastStep : 0;
            ApplicationHandler.SaveJalvariaApplicationToHardDisk();
        }

        public void SetCurrentTutorialTypeAndStep(TutorialType type, int step = 0)
        {
            // The type is set before SetStep so the step lands in the new type's entity; the actor
            // is not rebuilt here.
            currentType = type;
            SetStep(step);
            ApplicationHandler.SaveJalvariaApplicationToHardDisk();
        }

        public void SetActiveTutorialActor(TutorialType type, int initialStep)
        {
            // EmergencyTutorial gets an actor even though it has no stored entity; None, Finished
            // and any other value leave no actor.
            switch (type)
            {
                case TutorialType.NavigationTutorial: activeActor = new NavigationTutorialActor(initialStep); break;
                case TutorialType.CoinTutorial: activeActor = new CoinTutorialActor(initialStep); break;
                case TutorialType.Quest1Tutorial: activeActor = new Quest1TutorialActor(initialStep); break;
                case TutorialType.EmergencyTutorial: activeActor = new EmergencyTutorialActor(initialStep); break;
                case TutorialType.Debrief1Tutorial: activeActor = new Debrief1TutorialActor(initialStep); break;
                case TutorialType.Quest2Tutorial: activeActor = new Quest2TutorialActor(initialStep); break;
                case TutorialType.Debrief2Tutorial: activeActor = new Debrief2TutorialActor(initialStep); break;
                case TutorialType.LotteryTutorial: activeActor = new LotteryTutorialActor(initialStep); break;
                case TutorialType.ShopTutorial1: activeActor = new Shop1TutorialActor(initialStep); break;
                case TutorialType.ShopTutorial2: activeActor = new Shop2TutorialActor(initialStep); break;
                case TutorialType.ShopTutorial3: activeActor = new Shop3TutorialActor(initialStep); break;
                default: activeActor = null; break;
            }
        }

        private void SetStep(int step)
        {
            currentStep = step;
            // For types without an entity the step is kept only in currentStep.
            Tutorial tutorial = GetTutorial(playerTutorial, currentType);
            if (tutorial != null)
            {
                tutorial.lastStep = step;
            }
        }

        private TutorialType GetFirstUnfinishedTutorialType(TutorialType from)
        {
            // Stops at the first type in enum order whose entity has no finishedOn stamp; Finished
            // is returned when the whole range is finished or when from is already Finished.
            for (TutorialType type = from; type < TutorialType.Finished; type++)
            {
                if (!GetTutorial(playerTutorial, type).finishedOn.HasValue)
                {
                    return type;
                }
            }
            return TutorialType.Finished;
        }

        public static bool IsTutorialFinished(TutorialType type)
        {
            Tutorial tutorial = GetTutorial(type);
            // Types without an entity never count as finished.
            return tutorial != null && tutorial.finishedOn.HasValue;
        }

        /// <summary>
        /// Only the current tutorial is allowed, and none while tutorials are hidden.
        /// </summary>
        public static bool IsTutorialFinishedOrNotAllowed(TutorialType type)
        {
            // True means the tutorial must not be shown; the hide setting is checked first, before
            // getInstance is reached.
            return Config.HideTutorial() || IsTutorialFinished(type) || getInstance().GetCurrentTutorialType() != type;
        }

        /// <summary>
        /// The scenes are those EvaluateInitialScene opens for each tutorial.
        /// </summary>
        public static bool IsNextTutorialOnSwipingScene(SwipingScenes scene)
        {
            switch (getInstance().GetCurrentTutorialType())
            {
                case TutorialType.NavigationTutorial: return scene == SwipingScenes.Portal;
                case TutorialType.CoinTutorial: return scene == SwipingScenes.House;
                case TutorialType.Quest1Tutorial:
                case TutorialType.EmergencyTutorial:
                case TutorialType.Debrief1Tutorial:
                case TutorialType.Quest2Tutorial: return scene == SwipingScenes.FunPark;
                case TutorialType.Debrief2Tutorial:
                case TutorialType.LotteryTutorial: return scene == SwipingScenes.Lottery;
                case TutorialType.ShopTutorial1:
                case TutorialType.ShopTutorial2:
                case TutorialType.ShopTutorial3: return scene == SwipingScenes.Shop;
                // None and Finished match no scene.
                default: return false;
            }
        }

        /// <summary>
        /// The number of steps of the live panel controller of this type, 0 without one.
        /// </summary>
        public static int GetLengthOfTutorial(TutorialType type)
        {
            TutorialPanelController controller = GetTutorialPanelController(type);
            // A caller that passes this 0 on as the length to IncreaseTutorialStep would finish
            // the tutorial at any step of 0 or more.
            return controller != null ? controller.stepPanelsToActivate.Length : 0;
        }

        /// <summary>
        /// Switching tutorials off finishes nothing; the live panels go away.
        /// </summary>
        public static void SetTutorialDisabled(bool disabled)
        {
            // The flag is saved before the panels are destroyed; setting it back to false brings
            // no panel back.
            ApplicationHandler.GetJalvariaApplication().hideTutorial = disabled;
            ApplicationHandler.SaveJalvariaApplicationToHardDisk();
            if (disabled)
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("Tutorial"))
                {
                    TutorialPanelController controller = go.GetComponent<TutorialPanelController>();
                    if (controller != null)
                    {
                        controller.DestroyTutorial();
                    }
                }
            }
        }

        public static void FinishTutorial(TutorialType type)
        {
            Tutorial tutorial = GetTutorial(type);
            // Only the first finish is stamped and saved; a second call, or a type without an
            // entity, does nothing. The current type is not moved here.
            if (tutorial != null && !tutorial.finishedOn.HasValue)
            {
                tutorial.finishedOn = DateTime.Now;
                ApplicationHandler.SaveJalvariaApplicationToHardDisk();
            }
        }

        public static void DestroyAndFinishTutorialIfStarted(TutorialType type)
        {
            Tutorial tutorial = GetTutorial(type);
            // Tutorials that were never started are left unfinished, and their panels stay.
            if (tutorial != null && tutorial.startedOn.HasValue)
            {
                FinishTutorial(type);
                DestroyTutorialPanelController(type);
            }
        }

        public static void DestroyTutorialPanelController(TutorialType type)
        {
            TutorialPanelController controller = GetTutorialPanelController(type);
            if (controller != null)
            {
                controller.DestroyTutorial();
            }
        }

        /// <summary>
        /// The live panel controller of this type among the objects tagged "Tutorial", or null.
        /// </summary>
        public static TutorialPanelController GetTutorialPanelController(TutorialType type)
        {
            // FindGameObjectsWithTag returns only active objects and runs again on every call; the
            // first controller of the matching type wins.
            foreach (GameObject go in GameObject.FindGameObjectsWithTag("Tutorial"))
            {
                TutorialPanelController controller = go.GetComponent<TutorialPanelController>();
                if (controller != null && controller.tutorialType == type)
                {
                    return controller;
                }
            }
            return null;
        }

        public static void PlaceElementsOverTutorial(TutorialType type)
        {
            // This helper and the two below do nothing when no live panel of the type exists.
            TutorialPanelController controller = GetTutorialPanelController(type);
            if (controller != null)
            {
                controller.PlaceElementsOverTutorial();
            }
        }

        public static void BringTutorialToFront(TutorialType type)
        {
            TutorialPanelController controller = GetTutorialPanelController(type);
            if (controller != null)
            {
                controller.BringTutorialToFront();
            }
        }

        public static void SendTutorialToBack(TutorialType type)
        {
            TutorialPanelController controller = GetTutorialPanelController(type);
            if (controller != null)
            {
                controller.SendTutorialToBack();
            }
        }

        /// <summary>
        /// Keeps, tutorial by tutorial, the further of the local and the server's progress, so
        /// steps done on this device still count. Without local progress the server's is kept.
        /// </summary>
        public static PlayerTutorial CombinePlayerTutorialLocalAndServer(PlayerTutorial local, PlayerTutorial server)
        {
            // The server object is changed in place and returned, so after the merge it may hold
            // the local entities themselves.
            if (local == null)
            {
                return server;
            }

            server.navigationTutorial = Further(local.navigationTutorial, server.navigationTutorial);
            server.coinTutorial = Further(local.coinTutorial, server.coinTutorial);
            server.quest1Tutorial = Further(local.quest1Tutorial, server.quest1Tutorial);
            server.afterGame1Tutorial = Further(local.afterGame1Tutorial, server.afterGame1Tutorial);
            server.quest2Tutorial = Further(local.quest2Tutorial, server.quest2Tutorial);
            server.afterGame2Tutorial = Further(local.afterGame2Tutorial, server.afterGame2Tutorial);
            server.lotteryTutorial = Further(local.lotteryTutorial, server.lotteryTutorial);
            server.shopTutorial1 = Further(local.shopTutorial1, server.shopTutorial1);
            server.shopTutorial2 = Further(local.shopTutorial2, server.shopTutorial2);
            server.shopTutorial3 = Further(local.shopTutorial3, server.shopTutorial3);
            return server;
        }

        /// <summary>
        /// Finished beats unfinished, then the higher step, then started beats not started; on a
        /// tie the server's is kept.
        /// </summary>
        private static T Further<T>(T local, T server) where T : Tutorial
        {
            if (local == null || server == null)
            {
                // Both null gives null. Example: local finished at step 3 beats server unfinished
                // at step 7; local started at step 4 beats server not started at step 4.
                return local ?? server;
            }
            if (local.finishedOn.HasValue != server.finishedOn.HasValue)
            {
                return local.finishedOn.HasValue ? local : server;
            }
            if (local.lastStep != server.lastStep)
            {
                return local.lastStep > server.lastStep ? local : server;
            }
            return local.startedOn.HasValue && !server.startedOn.HasValue ? local : server;
        }

        private static PlayerTutorial GetPlayerTutorial()
        {
            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();
            // A missing record is replaced by an empty one stored on the application, so
            // getInstance never compares against null; the new record reaches disk only at the
            // next save.
            return application.playerTutorial ?? (application.playerTutorial = new PlayerTutorial());
        }

        private static Tutorial GetTutorial(TutorialType type)
        {
            // Goes through getInstance, so a replaced PlayerTutorial is picked up before the
            // lookup.
            return GetTutorial(getInstance().playerTutorial, type);
        }

        /// <summary>
        /// The entity of a tutorial type, created when missing; null for types without one.
        /// </summary>
        private static Tutorial GetTutorial(PlayerTutorial playerTutorial, TutorialType type)
        {
            switch (type)
            {
                // ??= stores the new entity in the record, so a plain read adds it; it reaches
                // disk with the next save.
                case TutorialType.NavigationTutorial: return playerTutorial.navigationTutorial ??= new NavigationTutorial();
                case TutorialType.CoinTutorial: return playerTutorial.coinTutorial ??= new CoinTutorial();
                case TutorialType.Quest1Tutorial: return playerTutorial.quest1Tutorial ??= new Quest1Tutorial();
                case TutorialType.Debrief1Tutorial: return playerTutorial.afterGame1Tutorial ??= new AfterGame1Tutorial();
                case TutorialType.Quest2Tutorial: return playerTutorial.quest2Tutorial ??= new Quest2Tutorial();
                case TutorialType.Debrief2Tutorial: return playerTutorial.afterGame2Tutorial ??= new AfterGame2Tutorial();
                case TutorialType.LotteryTutorial: return playerTutorial.lotteryTutorial ??= new LotteryTutorial();
                case TutorialType.ShopTutorial1: return playerTutorial.shopTutorial1 ??= new ShopTutorial1();
                case TutorialType.ShopTutorial2: return playerTutorial.shopTutorial2 ??= new ShopTutorial2();
                case TutorialType.ShopTutorial3: return playerTutorial.shopTutorial3 ??= new ShopTutorial3();
                default: return null;
            }
        }
    }
}
