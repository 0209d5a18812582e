/*
 * Reacts when a shop item toggle is switched on: advances the tutorial for the ticket item, shows
 * the item in the booster description panel and plays the button sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.MainMenu.Shop
{
    class ShopItemClickListener : MonoBehaviour
    {
        private const string TICKET = "Ticket";
        private const string BUTTON = "button";

        private Toggle toggle;

        void Awake()
        {
            toggle = GetComponent<Toggle>();
        }

        public void ButtonClicked()
        {
            // Nothing happens when the toggle turns off, so deselecting an item has no effect.
            if (toggle.isOn)
            {
                if (name.Equals(TICKET))
                {
                    GetComponent<JumpToNextStepScript>().JumpToNextStep();
                }

                GameObject.FindGameObjectWithTag("BoosterDescription").GetComponent<BoostDescriptionScript>().ItemSelected(this.gameObject, false);
                GameObject.FindGameObjectWithTag("FullScreenCanvases").GetComponent<SoundSystem>().PlaySoundEffect(BUTTON);
            }
        }
    }
}
