/*
 * When the Debrief2 panel wakes, it takes over the shared tutorial state from Quest2, and when it
 * is disabled, it hands that state on to the Lottery tutorial. Both steps go through the
 * TutorialMaster singleton and do nothing if no instance exists.
 */
using UnityEngine;

using Assets.MeldeBex.TutorialManager;

namespace Assets.MeldeBex.TutorialManager.PanelControllers
{
    internal class Debrief2TutorialPanelController : TutorialPanelController
    {
        private void Awake()
        {
            this.tutorialType = TutorialType.Debrief2Tutorial;

            var masterTutorial = TutorialMaster.getInstance();
            if (masterTutorial != null)
            {
                var tutorialType = masterTutorial.GetCurrentTutorialType();
                // The panel only takes over once Quest2 is both current and finished, so an
                // unfinished Quest2 stays current.
                if (tutorialType == TutorialType.Quest2Tutorial && TutorialMaster.IsTutorialFinished(TutorialType.Quest2Tutorial)) {
                    masterTutorial.SetCurrentTutorialTypeAndStep(TutorialType.Debrief2Tutorial);
                }
            }
        }

        private void OnDisable()
        {
            var masterTutorial = TutorialMaster.getInstance();
            if (masterTutorial != null)
            {
                var tutorialType = masterTutorial.GetCurrentTutorialType();
                // The panel advances only if it still owns the current tutorial, so disabling it
                // after another tutorial has taken over does not overwrite that state.
                if (tutorialType == this.tutorialType)
                {
                    masterTutorial.SetCurrentTutorialTypeAndStep(TutorialType.LotteryTutorial);
                }
            }
        }
    }
}
