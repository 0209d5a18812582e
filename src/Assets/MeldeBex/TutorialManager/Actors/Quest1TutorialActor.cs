/*
 * Runs the first quest tutorial. It starts as a fullscreen panel, then places its elements once
 * step 1 or later is reached, and hands over to the emergency tutorial.
 */
using System;
using UnityEngine;
using Object = System.Object;

namespace Assets.MeldeBex.TutorialManager.Actors
{
    class Quest1TutorialActor : TutorialActor
    {
        private bool elementsAlreadyPlaced = false;


        public Quest1TutorialActor(int initialTutorialStep) : base(initialTutorialStep)
        {
            // Ends the coin tutorial if it is still running before this one takes over.
            TutorialMaster.DestroyAndFinishTutorialIfStarted(TutorialType.CoinTutorial);
            type = TutorialType.Quest1Tutorial;          
            // A fresh start at step 0 marks the panel fullscreen. A resumed step goes through
            // OnIncreaseStep so its elements are placed at once.
            if (initialTutorialStep == 0)
            {
                CanvasManager.isCurrentPanelFullscreen = true;
            }
            else
            {
                OnIncreaseStep(initialTutorialStep);
            } 
        }

        private static Logger logger = new Logger(typeof (Quest1TutorialActor));

        public override void OnIncreaseStep(int newStep)
        {
            logger.Debug("On increase step");
            // The flag limits placement to once per actor. Resuming at step 3, for example, places
            // the elements in the constructor, and later steps skip this block.
            if (newStep >= 1 && !elementsAlreadyPlaced)
            {
                CanvasManager.isCurrentPanelFullscreen = false;
                TutorialMaster.PlaceElementsOverTutorial(type);
                logger.Debug("Objects were placed");
                elementsAlreadyPlaced = true;
            }
        }

        public override TutorialType GetNextTutorialType()
        {
            return TutorialType.EmergencyTutorial;
        }
    }
}
