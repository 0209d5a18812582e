/*
 * Base for tutorial actors; the base constructor ignores the step argument.
 */
using System;
using Object = System.Object;

namespace Assets.MeldeBex.TutorialManager
{
    class TutorialActor
    {
        /// <summary>
        /// Subclasses assign this in their constructors, after the base constructor has run.
        /// </summary>
        internal TutorialType type;

        public TutorialActor(int initialTutorialStep)
        {
        }

        public virtual void OnIncreaseStep(int newStep)
        {
        }

        public virtual TutorialType GetNextTutorialType()
        {
            // Default when an actor names no follow-up tutorial.
            return TutorialType.None;
        }
    }
}
