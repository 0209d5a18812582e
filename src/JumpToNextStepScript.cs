/*
 * Forwards an outside request to the active tutorial panel so it jumps one step ahead, unless a
 * full-screen dialogue is showing.
 */
using UnityEngine;
using Assets.MeldeBex.TutorialManager;
using UnityEngine.UI;

public class JumpToNextStepScript : MonoBehaviour {

	public void JumpToNextStep () {

		if (CanvasManager.GetIsFullScreenDialogueActive ()) {
			return;
		}

		// Only the first object tagged "Tutorial" is used.
		GameObject tutorialObject = GameObject.FindGameObjectWithTag("Tutorial");
		if (tutorialObject == null) {
			return;
		}

		TutorialPanelController tutorial = tutorialObject.GetComponent<TutorialPanelController>();
		tutorial.ResetJumpToNextStep ();
		tutorial.JumpOnceToNextStepFromOutside ();
	}
}
