/*
 * Runs the second shop tutorial as a fullscreen panel. At step 3 it moves the player to game
 * selection and switches the tutorial state to the third shop tutorial.
 */
using System;
using Assets.MeldeBex.MainMenu;
using UnityEngine;
using Object = System.Object;

namespace Assets.MeldeBex.TutorialManager.Actors
{
    class Shop2TutorialActor : TutorialActor
    {
        public Shop2TutorialActor(int initialTutorialStep) : base(initialTutorialStep)
        {
            type = TutorialType.ShopTutorial2;
            CanvasManager.isCurrentPanelFullscreen = true;
        }

        private static Logger logger = new Logger(typeof (Shop2TutorialActor));

        public override void OnIncreaseStep(int newStep)
        {
            // The current type and step are set to ShopTutorial3 at 0 before this tutorial is
            // destroyed and finished, so the following tutorial is already recorded.
            if (newStep == 3)
            {
                logger.Debug("return to standardui and gameselection " + newStep);
                CanvasManager.ReturnToStandardUI();
                TutorialMaster tutorialMaster = TutorialMaster.getInstance();
                tutorialMaster.SetCurrentTutorialTypeAndStep(TutorialType.ShopTutorial3, 0);
                CanvasManager.ChangeUIPanel(FullScreenPanels.GameSelection);
                TutorialMaster.DestroyAndFinishTutorialIfStarted(type);
            }
        }

        /// <summary>
        /// Has a side effect beyond returning the type: it also activates a ShopTutorial3 actor at
        /// step 0.
        /// </summary>
        public override TutorialType GetNextTutorialType()
        {
            TutorialMaster tutorialMaster = TutorialMaster.getInstance();
            tutorialMaster.SetActiveTutorialActor(TutorialType.ShopTutorial3, 0);
            return TutorialType.ShopTutorial3;
        }
    }
}
