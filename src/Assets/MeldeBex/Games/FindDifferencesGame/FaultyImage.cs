/*
 * Wraps one of the two image sprites made by ImageController. It is a plain class, not a
 * component, so ImageController sets spriteGameObject first and then calls Initialize and
 * UpdateSpritePositionOnScreen. Initialize scales the sprite to the computed image area and sizes
 * its collider. The position update puts the normal image above the centre and the faulty one
 * below it, or at fixed local positions in integration mode.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
    public class FaultyImage
    {
        [HideInInspector]
        public GameObject spriteGameObject;
        private bool isNormalImage;
        private ImageController imageController;
        private TweakValuesHereFindDifferencesGame tweakValuesHereFindDifferencesGame;

        public void Initialize(float widthOfAreaToDrawAdvertisement, float heightOfAreaToDrawAdvertisement, bool isNormalImage)
        {
            GameObject tweakValuesHereObj = GameObject.Find("TweakValuesHere");
            if(tweakValuesHereObj != null)
                tweakValuesHereFindDifferencesGame = tweakValuesHereObj.GetComponent<TweakValuesHereFindDifferencesGame>();

            imageController = GameObject.Find("GraphicsContainer").GetComponent<ImageController>();
            this.isNormalImage = isNormalImage;

            // fit to screen
            spriteGameObject.transform.position = new Vector3(0f, 0f, 0f);
            SpriteRenderer spriteRenderer = spriteGameObject.GetComponent<SpriteRenderer>();

            // Scaling happens only when a faulty texture exists. Both axes are sized from the
            // normal texture, so the two images end up the same size.
            if (tweakValuesHereFindDifferencesGame.faultyTexture)
            {
                spriteRenderer.transform.localScale = new Vector3(
                    CoordinatesOfElements.GetWidthOfAdInWorldCoordinates(tweakValuesHereFindDifferencesGame.normalTexture) / spriteRenderer.sprite.bounds.size.x,
                    CoordinatesOfElements.GetHeightOfAdInWorldCoordinates(tweakValuesHereFindDifferencesGame.normalTexture) / spriteRenderer.sprite.bounds.size.y,
                    1f);
            }
            if (tweakValuesHereFindDifferencesGame.isIntegration)
            {
                spriteGameObject.GetComponent<BoxCollider2D>().size = new Vector2(4.27f, 2.7f);
            }
            else
            {
                // Collider size is in local units, so the world-space sprite bounds are divided
                // back by the scale. The x scale is used for both axes.
                spriteGameObject.GetComponent<BoxCollider2D>().size = spriteRenderer.bounds.size / spriteGameObject.transform.localScale.x;
            }
        }


        public void UpdateSpritePositionOnScreen()
        {
            if (tweakValuesHereFindDifferencesGame.isIntegration)
            {
                float x = -0.0617284f; // center horizontally
                float y = isNormalImage ? 0.9140625f : -2.2265625f;
                spriteGameObject.transform.localPosition = new Vector2(x, y);
            }
            else
            {
                // The normal image moves up by GetImageOffsetY and the faulty one down by the same
                // amount, so they end up GetDifferenceInYBetweenImages apart.
                float yPosOnScreen = isNormalImage ? 1f : -1f;
                spriteGameObject.transform.position = new Vector2(0f, yPosOnScreen * CoordinatesOfElements.GetImageOffsetYInWorldCoordinates(tweakValuesHereFindDifferencesGame.normalTexture));
            }
        }
    }
}
