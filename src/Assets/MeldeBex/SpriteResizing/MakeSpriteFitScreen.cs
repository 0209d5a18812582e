using UnityEngine;

namespace Assets.MeldeBex.SpriteResizing
{
    /// <summary>
    /// Scales its sprite evenly to the largest size that fits the screen. The screen is 10 world
    /// units high (an orthographic camera of size 5), as in the rest of the game layout.
    /// </summary>
    public class MakeSpriteFitScreen : MonoBehaviour
    {
        private const float SCREEN_HEIGHT_IN_WORLD = 10f;

        public void Resize()
        {
            Vector3 spriteSize = GetComponent<SpriteRenderer>().sprite.bounds.size;
            float screenWidth = SCREEN_HEIGHT_IN_WORLD * Screen.width / Screen.height;
            float scale = Mathf.Min(screenWidth / spriteSize.x, SCREEN_HEIGHT_IN_WORLD / spriteSize.y);
            transform.localScale = new Vector3(scale, scale, transform.localScale.z);
        }
    }
}
