/*
 * Places the UI elements over the second quest tutorial when the actor is created, using the type
 * set first.
 */
using System;
using UnityEngine;
using Object = System.Object;

namespace Assets.MeldeBex.TutorialManager.Actors
{
    class Quest2TutorialActor : TutorialActor
    {
        private bool elementsAlreadyPlaced = false;
        public TutorialPanelController tutorialObject;

        public Quest2TutorialActor(int initialTutorialStep) : base(initialTutorialStep)
        {
            type = TutorialType.Quest2Tutorial;     
            PlaceElementsOverTutorial();
        }

        private static Logger logger = new Logger(typeof (Quest2TutorialActor));

        private void PlaceElementsOverTutorial()
        {
            TutorialMaster.PlaceElementsOverTutorial(type);
        }
    }
}
