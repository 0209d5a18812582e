/*
 * When the Debrief1 panel wakes, it claims the shared tutorial state after the Emergency or Quest1
 * tutorial, and when it is disabled, it passes that state on to Quest2. Debrief2 can then take
 * over from Quest2 once it is finished.
 */
using UnityEngine;

using Assets.MeldeBex.TutorialManager;

internal class Debrief1TutorialPanelController : TutorialPanelController {

	private void Awake() {
		tutorialType = TutorialType.Debrief1Tutorial;

		var masterTutorial = TutorialMaster.getInstance();
		if (masterTutorial != null)	{
			var currentTutorialType = masterTutorial.GetCurrentTutorialType();
			// Either predecessor is enough, and there is no check that it has finished.
			if ((currentTutorialType == TutorialType.EmergencyTutorial) || (currentTutorialType == TutorialType.Quest1Tutorial)) {
				masterTutorial.SetCurrentTutorialTypeAndStep(TutorialType.Debrief1Tutorial);
			}
		}
	}

	// Happens when the tutorial controller gets destroyed or the gameobject it belongs to
	// gets disabled.
	private void OnDisable()
	{
        var masterTutorial = TutorialMaster.getInstance();
        if (masterTutorial != null)
        {
            var currentTutorialType = masterTutorial.GetCurrentTutorialType();
            // This guard keeps a later tutorial from being rewound to Quest2.
            if (currentTutorialType == tutorialType)
            {
                masterTutorial.SetCurrentTutorialTypeAndStep(TutorialType.Quest2Tutorial);
            }
        }
	}
}
