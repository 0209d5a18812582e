/*
 * Draws a game tile on the game-selection canvas using UI Image and Text components. Images with a
 * null sprite are hidden. The button is interactable only in the two states that
 * BoostShopButtonPressed acts on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.GameSelection
{
    internal class GameContainerActorUI : GameContainerActor
    {
        public Image gameTypeIndicatorImage;
        public Text boostShopText;
        public Image boostIndicatorImage;
        public Image boostOrShopButtonImage;

        protected override void SetGameTypeIndicatorSprite(Sprite sprite)
        {
            gameTypeIndicatorImage.sprite = sprite;
        }

        /// <summary>
        /// textSize is not used; the font size stays as set on the Text component.
        /// </summary>
        protected override void UpdateBoostShopText(string text, int textSize)
        {
            boostShopText.text = text;
        }

        protected override void SetBoostIndicatorSprite(Sprite sprite)
        {
            SetImageSprite(boostIndicatorImage, sprite);
        }

        protected override void UpdateBoostShopButton(Sprite sprite)
        {
            SetImageSprite(boostOrShopButtonImage, sprite);
            // This calls DetermineStateOfBoostButton again, which also sets the indicator sprite
            // again. The button accepts clicks only when a boost can be bought or used.
            BoostButtonStates boostButtonState = DetermineStateOfBoostButton();
            boostOrShopButtonImage.GetComponent<Button>().interactable =
                 boostButtonState == BoostButtonStates.BoostButtonEnoughCoins
                 || boostButtonState == BoostButtonStates.BoostButtonOwnBoost;
        }

        /// <summary>
        /// A null sprite disables the Image, so the no-boost state hides it.
        /// </summary>
        private void SetImageSprite(Image image, Sprite sprite)
        {
            if (sprite != null)
            {
                image.enabled = true;
                image.sprite = sprite;
            }
            else
            {
                image.enabled = false;
            }
        }
    }
}
