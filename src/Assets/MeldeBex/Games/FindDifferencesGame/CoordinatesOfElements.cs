/*
 * Layout math for the two stacked images of the find-differences game, in screen pixels and world
 * units. With a texture, the image spans the screen width and keeps the texture's aspect ratio.
 * With null, the fixed pixel sizes from IntegrationController apply. Pixel sizes become world
 * sizes through CoordinateConverter.PixelsToWorldWidth. The vertical offsets of the images, texts
 * and markers come from the camera's orthographic size and the image height.
 */
using UnityEngine;
using Utils;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
    public class CoordinatesOfElements : MonoBehaviour
    {
        public static float GetWidthOfAdInPixels(Texture2D texture)
        {
            if (texture != null)
                return Screen.width;
            else
                return IntegrationController.GetWidthOfImageInPixels();
        }

        public static float GetHeightOfAdInPixels(Texture2D texture)
        {
            if (texture != null)
                return (GetWidthOfAdInPixels(texture)) / texture.width * texture.height;
            return IntegrationController.getHeightOfAdInPixels();
        }

        public static float GetWidthOfAdInWorldCoordinates(Texture2D texture)
        {
            return CoordinateConverter.PixelsToWorldWidth(GetWidthOfAdInPixels(texture));
        }

        public static float GetHeightOfAdInWorldCoordinates(Texture2D texture)
        {
            // The height also goes through the width conversion, so both axes share one
            // pixels-to-world factor.
            return CoordinateConverter.PixelsToWorldWidth(GetHeightOfAdInPixels(texture));
        }

        public static float GetHeightofScreenWithoutBordersInWorldCoordinates()
        {
            return CoordinateConverter.PixelsToWorldWidth(Screen.height);
        }

        public static float GetWidthOfScreenWithoutBordersInWorldCoordinates()
        {
            return CoordinateConverter.PixelsToWorldWidth(Screen.width);
        }

        public static float GetImageOffsetYInWorldCoordinates(Texture2D texture)
        {
            // Example: orthographic size 5 and image height 3 give 5/3 + 3/6 ≈ 2.17. The upper
            // image's bottom edge then lies at 2.17 - 1.5 ≈ 0.67, which equals
            // GetHalfHeightOfTextArea.
            return Camera.main.orthographicSize / 3f + GetHeightOfAdInWorldCoordinates(texture) / 6f;
        }

        public static float GetHalfHeightOfTextArea(Texture2D texture)
        {
            // The result is negative when the image is taller than the orthographic size.
            return (Camera.main.orthographicSize - GetHeightOfAdInWorldCoordinates(texture)) / 3f;
        }

        public static float GetTopOrBottomTextOffsetYInWorldCoordinates(Texture2D texture)
        {
            // Places the text just beyond the outer edge of an image: the upper image's bottom
            // edge sits at the half height, so its top edge is at half height plus image height,
            // and the text adds a further half height.
            return GetHalfHeightOfTextArea(texture) * 2f + GetHeightOfAdInWorldCoordinates(texture);
        }

        public static Vector2 GetBoostHintPositions(float width, Texture2D texture, Vector2 imagePosition)
        {
            float factor = 1.25f;
            float height = width * 16f / 9f;
            // Picks a random point near imagePosition in 0..1 image units. The spread is the
            // hint's half size divided by 1.25. The range is clamped so the whole hint, taken as
            // 9:16, stays inside 0..1.
            float minX = Mathf.Clamp(imagePosition.x - width / 2f / factor, width / 2f, 1f - width / 2f);
            float maxX = Mathf.Clamp(imagePosition.x + width / 2f / factor, width / 2f, 1f - width / 2f);
            float minY = Mathf.Clamp(imagePosition.y - height / 2f / factor, height / 2f, 1f - height / 2f);
            float maxY = Mathf.Clamp(imagePosition.y + height / 2f / factor, height / 2f, 1f - height / 2f);
            float x = MathUtils.RandomFloat(minX, maxX);
            float y = MathUtils.RandomFloat(minY, maxY);
            // Maps to world units. An x of 0.5 becomes 0. The y value is flipped, since image
            // units grow downward, and y = 1 lands on the upper image's bottom edge at the half
            // text-area height.
            float worldX = GetWidthOfAdInWorldCoordinates(texture) * (-0.5f + x);
            float worldY = GetHeightOfAdInWorldCoordinates(texture) * (1f - y) + GetHalfHeightOfTextArea(texture);
            return new Vector2(worldX, worldY);
        }

        public static float GetDifferenceInYBetweenImages(Texture2D texture)
        {
            // Equals the gap between the image centres at +/- GetImageOffsetY: 2 * (ortho/3 + H/6)
            // = H + 2 * (ortho - H) / 3.
            return GetHeightOfAdInWorldCoordinates(texture) + GetHalfHeightOfTextArea(texture) * 2f;
        }

    }
}
