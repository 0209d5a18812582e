/*
 * Mutes or unmutes sound globally when the switch is clicked. After unmuting it plays the button
 * sound, because Clicked plays its sound before the state changes.
 */
using UnityEngine;

namespace Assets.MeldeBex.MainMenu.Settings
{
	class SoundButtonController : SwitchButtonController
	{
		protected override void OnActivateButton(bool active){
			if(active){
				SoundPreferences.UnmuteSoundGlobally();
				GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<SoundSystem>().PlaySoundEffect("button");
			}else{
				SoundPreferences.MuteSoundGlobally();
			}
		}
	}
}
