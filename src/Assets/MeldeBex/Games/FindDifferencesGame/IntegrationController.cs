/*
 * Fixed image sizes and borders, used when no texture is available, as CoordinatesOfElements does
 * for a null texture. Each method returns a constant, except the delta, which is computed from
 * constants.
 */
using UnityEngine;
using Assets.MeldeBex.Utils;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
    class IntegrationController : MonoBehaviour
    {
        internal static int GetWidthOfImageInPixels()
        {
            return 536;
        }

        internal static float getHeightOfAdInPixels()
        {
            return 337f;
        }

        internal static float GetRightBorderOfImageInWorldCoordinates()
        {
            return 2.0390625f;
        }

        internal static float GetLeftBorderOfImageInWorldCoordinates()
        {
            return -2.15625f;
        }

        internal static float GetTopBorderOfImageInWorldCoordinates()
        {
            return 2.234375f;
        }

        internal static float GetBottomBorderOfImageInWorldCoordinates()
        {
            return -0.3984375f;
        }

        internal static float GetDeltaYBetweenImages()
        {
            // (337 + 65) / 1280 * 10 = 3.140625 world units.
            return (getHeightOfAdInPixels() + 65f) / 1280f * 10f;
        }
    }
}
