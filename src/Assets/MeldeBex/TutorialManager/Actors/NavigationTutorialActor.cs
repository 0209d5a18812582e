/*
 * Lets the UI scroll while touched once the navigation tutorial reaches step 1; the actor does
 * nothing at other steps.
 */
using System;
using UnityEngine;
using Object = System.Object;

namespace Assets.MeldeBex.TutorialManager.Actors
{
    class NavigationTutorialActor : TutorialActor
    {
        private const string TUTORIAL_GO_NAME = "FirstStepsTutorialContainer";
        private bool mouseDownPressed;
        private static Logger logger = new Logger(typeof (NavigationTutorialActor));

        public NavigationTutorialActor(int initialTutorialStep) : base(initialTutorialStep)
        {
            type = TutorialType.NavigationTutorial;
        }

        public override void OnIncreaseStep(int newStep)
        {
            if (newStep == 1)
            {
                // Set only at step 1 and never cleared here.
                CanvasManager.EnableScrollingWhenUIisTouched = true;
            }
        }
    }
}
