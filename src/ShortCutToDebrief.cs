/*
 * Checked every frame: releasing S deactivates MainMenuObject and loads the Debrief scene, and
 * releasing L shows the loading dialog through the CanvasManager-tagged object.
 */
using UnityEngine;
using Assets.MeldeBex.MainMenu;

public class ShortCutToDebrief : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log ("Disable ShortCutToDebrief script attached to MainMenuObject to not to Debrief immediately.");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp (KeyCode.S)) {
			GameObject.Find("MainMenuObject").SetActive(false);
			Application.LoadLevel ("Debrief");
		}

		if (Input.GetKeyUp (KeyCode.L)) {
			GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>().showFullScreenDialogue(FullScreenPanels.LoadingDialogue);
		}
	}
}
