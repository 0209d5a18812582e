/*
 * Base on/off switch. It holds a flag that starts true and shows it with an on or off sprite from
 * Resources. On click it plays the button sound, flips the flag and then calls OnActivateButton,
 * which subclasses override for their effect. SetActive changes only the state and the icon.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Assets.MeldeBex.MainMenu.Settings
{
	class SwitchButtonController : MonoBehaviour
	{
		internal bool isButtonActive = true;

		public void Clicked(){
			GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<SoundSystem>().PlaySoundEffect("button");
			SetActive(!isButtonActive);
			OnActivateButton(isButtonActive);
		}

		protected void ChangeButtonIcon()
		{
			if (isButtonActive)
			{
				gameObject.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("bg_switch_on");
			}
			else
			{
				gameObject.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("bg_switch_off");
			}
		}

		public virtual void SetActive(bool active)
		{
			isButtonActive = active;
			ChangeButtonIcon();
		}
			
		protected virtual void OnActivateButton(bool active){
		}

		public bool IsButtonActive(){
			return isButtonActive;
		}
	}
}
