/*
 * Places the UI elements over the emergency tutorial as soon as the actor is created.
 */
using System;
using Object = System.Object;

namespace Assets.MeldeBex.TutorialManager.Actors
{
    class EmergencyTutorialActor : TutorialActor
    {
        public EmergencyTutorialActor(int initialTutorialStep) : base(initialTutorialStep)
        {
            type = TutorialType.EmergencyTutorial;
            // Runs after type is set, because the placement reads type.
            PlaceElementsOverTutorial();
        }

        private void PlaceElementsOverTutorial()
        {
            TutorialMaster.PlaceElementsOverTutorial(type);
        }
    }
}
