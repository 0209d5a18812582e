/*
 * Starts or stops the music when this switch is clicked; SetActive alone never calls this, so
 * loading settings does not touch playback.
 */
using UnityEngine;

namespace Assets.MeldeBex.MainMenu.Settings
{
	class MusicButtonController : SwitchButtonController
	{
		protected override void OnActivateButton(bool active){
			if(active){
				MusicService.startMusic();
			}else{
				MusicService.stopMusic();
			}
		}
	}
}
