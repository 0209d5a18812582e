/*
 * Drives the Fertig button that ends the round early. Start scales it from the text-area height
 * and hides it. The first Update moves it below the lower image, and a mouse release plays a sound
 * and calls Countdown.EndGame. SetFertigButtonActive shows or hides it by toggling its collider
 * and sprite together.
 */
using UnityEngine;
using Assets.MeldeBex.Games;
using Assets.MeldeBex.Utils;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
    public class FertigButtonController : MonoBehaviour
    {
        private bool isPositionUpdated;
        public Countdown countdown;
        private ImageController imageController;
        private TweakValuesHereFindDifferencesGame tweakValuesHereFindDifferencesGame;

        public BoxCollider2D boxCollider2D;
        public SpriteRenderer spriteRenderer;
        public SoundSystem soundService;

        // Use this for initialization
        void Start()
        {
            isPositionUpdated = false;
            imageController = GameObject.Find("GraphicsContainer").GetComponent<ImageController>();
            GameObject tweakValuesHereFindDifferencesGameObject = GameObject.Find("TweakValuesHere");
            if (tweakValuesHereFindDifferencesGameObject != null)
            {
                tweakValuesHereFindDifferencesGame = tweakValuesHereFindDifferencesGameObject.GetComponent<TweakValuesHereFindDifferencesGame>();

                // The scale is 1.8 times the half text-area height, so a half height of 0.5 gives
                // 0.9.
                float yScale = CoordinatesOfElements.GetHalfHeightOfTextArea(tweakValuesHereFindDifferencesGame.normalTexture) * 1.8f;
                transform.localScale = new Vector3(yScale, yScale, 1f);
            }
            // Hidden at start. With the collider disabled, OnMouseUp cannot fire either.
            SetFertigButtonActive(false);
        }

        internal void SetFertigButtonActive(bool isActive)
        {
            boxCollider2D.enabled = isActive;
            spriteRenderer.enabled = isActive;
        }

        // Update is called once per frame
        void Update()
        {
            // Positioning happens once, on the first Update rather than in Start.
            if (!isPositionUpdated)
            {
                isPositionUpdated = true;
                // Y is minus (twice the half text-area height plus the image height), the mirror
                // below the centre of the guide text's offset above it.
                transform.position = new Vector3(0f, (-CoordinatesOfElements.GetHalfHeightOfTextArea(tweakValuesHereFindDifferencesGame.normalTexture) * 2 - (CoordinatesOfElements.GetHeightOfAdInWorldCoordinates(tweakValuesHereFindDifferencesGame.normalTexture))), -9f);
            }
        }

        private void OnMouseUp()
        {
            soundService.PlaySoundEffect("button");
            countdown.EndGame();
        }
    }
}
