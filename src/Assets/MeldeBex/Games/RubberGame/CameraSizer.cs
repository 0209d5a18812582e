/*
 * Sets the main camera's orthographic size once at start, so that a 1920 by 1080 area fits the
 * screen with a side margin.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.RubberGame
{
    public class CameraSizer : MonoBehaviour
    {
        [Range(0, 100)]
        public float minimumDistanceOfAdvertisementFromSidesOfScreen = 100;

        void Start()
        {
            float currentScreenRatio = (float)Screen.width / Screen.height;

            var adRectangleWidth = 1920f;
            var adRectangleHeight = 1080f;

            var adRectangleRatio = adRectangleWidth / adRectangleHeight;
            // Screens narrower than 16:9 need a larger size. For 4:3 it is 5 / 1.333 * 1.778 =
            // 6.67, and dividing by (1920 - 100) / 1920 gives about 7.03.
            if (adRectangleRatio > currentScreenRatio)
            {
                Camera.main.orthographicSize = (5 / currentScreenRatio) * adRectangleRatio;
                Camera.main.orthographicSize /= ((adRectangleWidth - minimumDistanceOfAdvertisementFromSidesOfScreen) / adRectangleWidth);
            }
            else
            {
                Camera.main.orthographicSize = 5;
                Camera.main.orthographicSize /= ((adRectangleWidth - minimumDistanceOfAdvertisementFromSidesOfScreen) / adRectangleWidth);
            }

        }
    }
}
