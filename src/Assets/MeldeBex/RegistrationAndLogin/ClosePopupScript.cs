/*
 * Closes a popup: it lifts the tile button lock and plays the click sound. It then calls
 * changeUIPanel with the standard panel directly, so the popup is hidden unless its replacement
 * keeps it (dontHideStandardUI).
 */
using UnityEngine;
using Assets.MeldeBex.GameSelection;

namespace Assets.MeldeBex.RegistrationAndLogin
{
	internal class ClosePopupScript : MonoBehaviour
	{
		public void ClosePopup()
		{
			GameContainerActor.allowedToUseButtons = true;
			GameObject canvasManagerObject = GameObject.FindGameObjectWithTag("CanvasManager");
			canvasManagerObject.GetComponent<SoundSystem>().PlaySoundEffect("button");
			CanvasManager canvasManagerScript = canvasManagerObject.GetComponent<CanvasManager>();
			canvasManagerScript.changeUIPanel(canvasManagerScript.standardUIPanel);
		}
	}
}
