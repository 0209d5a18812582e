using UnityEngine;

namespace Assets.MeldeBex.Games.Integration.SpotGame
{
    /// <summary>
    /// Fits the quiz panel into a full-width 16:9 band (0.5625 = 9/16), vertically centred on the
    /// screen.
    /// </summary>
    class ScaleQuestionToScreen : MonoBehaviour
    {
        void Update()
        {
            RectTransform rt = GetComponent<RectTransform>();
            // On a 1920x1080 screen the offset is 0; on a narrower screen the band shrinks, e.g.
            // 1440x1080 gives 0.125 top and bottom.
            float offset = (1 - 0.5625f * Screen.width / Screen.height) / 2;
            rt.anchorMax = new Vector2(1, 1 - offset);
            rt.anchorMin = new Vector2(0, offset);
            // Runs once on the first frame and then disables itself; later screen changes are not
            // picked up.
            enabled = false;


        }
    }
}
