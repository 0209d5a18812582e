using UnityEngine;
using Assets.MeldeBex.TutorialManager;
using UnityEngine.UI;

public class JumpToNextStepScript : MonoBehaviour {

	public void JumpToNextStep () {

		if (CanvasManager.GetIsFullScreenDialogueActive ()) {
			return;
		}

		GameObject tutorial_gameobject = GameObject.FindGameObjectWithTag("Tutorial");
		if (tutorial_gameobject == null) {
			return;
		}

		TutorialPanelController tutorial = tutorial_gameobject.GetComponent<TutorialPanelController>();
		tutorial.ResetJumpToNextStep ();
		tutorial.JumpOnceToNextStepFromOutside ();
	}
}
