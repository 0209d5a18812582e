/*
 * Holds the on-screen pieces of one reel: a mesh showing a vertical strip of the ad and, for
 * playable reels, a twin copy of it. Initialize sets the strip's size and texture window once, and
 * UpdateSpritePositionOnScreen moves both pieces every frame from the reel's position.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.OneHandedBanditGame
{
    public class SliceActor
    {
        [HideInInspector]
        public GameObject spriteGameObject;
        [HideInInspector]
        public GameObject spriteGameObjectTwin;
        private MeshRenderer meshRenderer;
        private int indexOfThisWheel;
        private SliceController sliceController;
        private Vector2 pivotPoint = new Vector2(0f, 0f);

        public void Initialize(int amountOfRolls, Texture2D texture, int indexOfThisWheel, Vector2 textureOffset, Vector2 textureScale, float widthOfAreaToDrawAdvertisement, float heightOfAreaToDrawAdvertisement)
        {
            sliceController = GameObject.Find("GraphicsContainer").GetComponent<SliceController>();
            this.indexOfThisWheel = indexOfThisWheel;
            spriteGameObject.transform.position = new Vector3(0, 0, 0 * 10);
            meshRenderer = spriteGameObject.GetComponent<MeshRenderer>();
            // Width is the strip's share of the ad width and height is the full ad height, so the
            // strips placed side by side rebuild the ad.
            meshRenderer.transform.localScale = new Vector3(textureScale.x * (CoordinatesOfElements.GetWidthOfAdInWorldCoordinates(texture)), CoordinatesOfElements.GetHeightOfAdInWorldCoordinates(sliceController.GetTexture()) / 1f, 1f);
            meshRenderer.material.mainTexture = texture;
            // Offset and scale select the strip's horizontal window of the texture, for example
            // offset 0.026 with scale 0.237 for the first playable reel.
            meshRenderer.material.mainTextureOffset = textureOffset;
            meshRenderer.material.mainTextureScale = textureScale;
        }
        public void UpdateSpritePositionOnScreen(float yPositionOfSprite)
        {
            // Centre of the strip relative to an ad centred on x = 0; the left margin strip
            // (offset 0, scale 0.026) sits at -0.487 of the ad width.
            float worldXPosition = CoordinatesOfElements.GetWidthOfAdInWorldCoordinates(sliceController.GetTexture()) * (-0.5f + meshRenderer.material.mainTextureOffset.x + meshRenderer.material.mainTextureScale.x / 2f);

            spriteGameObject.transform.position = new Vector2(worldXPosition, -yPositionOfSprite * CoordinatesOfElements.GetHeightOfAdInWorldCoordinates(sliceController.GetTexture()));
            if ((indexOfThisWheel != 0) && (indexOfThisWheel != (sliceController.numberOfTotalRolls - 1)))
            {
                // The twin sits one ad height above the strip, so as the strip slides down by up
                // to one height, the twin fills the gap it leaves. Margin strips have no twin.
                spriteGameObjectTwin.transform.position = new Vector2(spriteGameObject.transform.position.x, spriteGameObject.transform.position.y + CoordinatesOfElements.GetHeightOfAdInWorldCoordinates(sliceController.GetTexture()));
            }
        }
    }
}
