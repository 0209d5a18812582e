/*
 * Draws a game tile on the quest map using SpriteRenderers and a TextMesh. Awake halves its scale,
 * and a null sprite disables a renderer instead of assigning it. Opening the shop locks further
 * tile presses through the shared flag. Activating a boost first advances the Quest2 tutorial and
 * re-enables the play button collider, then runs the base activation.
 */
using UnityEngine;
using com.jalvaria.core.entities.item.boost;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Utils;
using Assets.MeldeBex.TutorialManager;

namespace Assets.MeldeBex.GameSelection
{
    internal class GameContainerActorMaps : GameContainerActor
    {
        public SpriteRenderer gameTypeIndicatorSpriteRenderer;
        public TextMesh boostShopTextMesh;
        public SpriteRenderer boostIndicatorSpriteRenderer;
        public SpriteRenderer boostOrShopButtonSpriteRenderer;
        public GameObject playButton;

        private static readonly Vector3 scaleOfGameContainer = new Vector3(0.5f, 0.5f, 0.5f);

        void Awake()
        {
            // A fixed scale of 0.5 is set on every Awake.
            transform.localScale = scaleOfGameContainer;
        }

        protected override void SetGameTypeIndicatorSprite(Sprite sprite)
        {
            gameTypeIndicatorSpriteRenderer.sprite = sprite;
        }

        protected override void SetBoostIndicatorSprite(Sprite sprite)
        {
            SetSpriteRendererSprite(boostIndicatorSpriteRenderer, sprite);
        }

        protected override void UpdateBoostShopText(string text, int textSize)
        {
            boostShopTextMesh.text = text;
            boostShopTextMesh.fontSize = textSize;
        }

        protected override void UpdateBoostShopButton(Sprite sprite)
        {
            SetSpriteRendererSprite(boostOrShopButtonSpriteRenderer, sprite);
        }

        /// <summary>
        /// A null sprite disables the renderer, so the no-boost state hides both the indicator and
        /// the button.
        /// </summary>
        private void SetSpriteRendererSprite(SpriteRenderer spriteRenderer, Sprite sprite)
        {
            if (sprite != null)
            {
                spriteRenderer.enabled = true;
                spriteRenderer.sprite = sprite;
            }
            else
            {
                spriteRenderer.enabled = false;
            }
        }

        protected override void ShopButtonPressed()
        {
            base.ShopButtonPressed();
            // After the base opens the shop, Maps tiles ignore presses until the back button, a
            // popup close or re-enabling the map sets the flag back to true.
            allowedToUseButtons = false;
        }

        protected override void BoostButtonPressed()
        {

            // When a Quest2 tutorial panel exists it moves to its next step. Re-enabling the
            // collider undoes the disable done in GameContainerMasterMaps.CheckForTutorial.
            TutorialPanelController tutorialPanelController = TutorialMaster.GetTutorialPanelController(TutorialType.Quest2Tutorial);
            if (tutorialPanelController != null)
            {
                tutorialPanelController.JumpToNextStep();
            }
            playButton.GetComponent<BoxCollider2D>().enabled = true;

            // The base call comes last, so the tutorial step and the collider change happen even
            // if the base returns early because a full-screen dialogue is open.
            base.BoostButtonPressed();
        }
    }
}
