/*
 * Fits the ad texture inside the screen, keeping its aspect ratio, and converts the result to
 * world units with the screen height taken as 10 units. The two pixel methods call each other only
 * in the branch where the other returns a screen size directly, so the recursion ends after one
 * step.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.OneHandedBanditGame
{
    public class CoordinatesOfElements : MonoBehaviour
    {
        public static float GetHeightOfAdInPixels(Texture2D texture)
        {
            // A texture that is relatively taller than the screen fills the height. For example,
            // 1000x500 on 1920x1080 has 0.5 < 0.5625, so it fills the width instead: 1920 px wide
            // and 960 px high.
            if ((float)(texture.height) / (float)(texture.width) > ((float)(Screen.height) / (float)(Screen.width)))
            {
                return Screen.height;
            }
            return GetWidthOfAdtInPixels(texture) / texture.width * texture.height;
        }
        public static float GetWidthOfAdtInPixels(Texture2D texture)
        {
            if ((float)(texture.height) / (float)(texture.width) > ((float)(Screen.height) / (float)(Screen.width)))
            {
                return GetHeightOfAdInPixels(texture) / texture.height * texture.width;
            }
            return Screen.width;
        }
        public static float GetWidthOfAdInWorldCoordinates(Texture2D texture)
        {
            return PixelsToWorldWidth(GetWidthOfAdtInPixels(texture));
        }
        public static float GetHeightOfAdInWorldCoordinates(Texture2D texture)
        {
            return PixelsToWorldWidth(GetHeightOfAdInPixels(texture));
        }
        /// <summary>
        /// Used for heights as well; 960 px on a 1080 px screen becomes 8.89 units.
        /// </summary>
        private static float PixelsToWorldWidth(float x)
        {
            return 10 / ((float)Screen.height) * x;
        }
    }
}
