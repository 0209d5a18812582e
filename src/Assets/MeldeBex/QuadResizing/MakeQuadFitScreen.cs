using UnityEngine;

namespace Assets.MeldeBex.QuadResizing
{
    /// <summary>
    /// Scales its quad (1x1 world units unscaled) to the largest size that fits the screen with the
    /// aspect ratio of its texture kept. The screen is 10 world units high (an orthographic camera
    /// of size 5), as in the rest of the game layout.
    /// </summary>
    public class MakeQuadFitScreen : MonoBehaviour
    {
        private const float SCREEN_HEIGHT_IN_WORLD = 10f;

        // Texture to fit; without one the texture of the quad's material is used.
        private Texture texture;

        public void SetTexture(Texture2D texture)
        {
            this.texture = texture;
        }

        public void Resize()
        {
            Texture shown = texture != null ? texture : GetComponent<MeshRenderer>().material.mainTexture;
            float screenWidth = SCREEN_HEIGHT_IN_WORLD * Screen.width / Screen.height;
            float aspect = (float)shown.width / shown.height;

            float width = screenWidth;
            float height = screenWidth / aspect;
            if (height > SCREEN_HEIGHT_IN_WORLD)
            {
                height = SCREEN_HEIGHT_IN_WORLD;
                width = SCREEN_HEIGHT_IN_WORLD * aspect;
            }
            transform.localScale = new Vector3(width, height, transform.localScale.z);
        }
    }
}
