/*
 * Ends the first shop tutorial when its step reaches the tutorial's length: it clears the
 * fullscreen flag, removes the panel and opens the Shop panel.
 */
using System;
using Assets.MeldeBex.MainMenu;
using UnityEngine;
using Object = System.Object;

namespace Assets.MeldeBex.TutorialManager.Actors
{
    class Shop1TutorialActor : TutorialActor
    {

        public Shop1TutorialActor(int initialTutorialStep) : base(initialTutorialStep)
        {
            type = TutorialType.ShopTutorial1;
        }
        private static Logger logger = new Logger(typeof (Shop1TutorialActor));

        public override void OnIncreaseStep(int newStep)
        {
            // Fires only on equality: with a reported length of 4, this branch runs when the step
            // becomes 4.
            if (TutorialMaster.GetLengthOfTutorial(type) == newStep)
            {
                CanvasManager.isCurrentPanelFullscreen = false;
                TutorialMaster.DestroyTutorialPanelController(type);
                CanvasManager.ChangeUIPanel(FullScreenPanels.Shop);
            }
        }
    }
}
