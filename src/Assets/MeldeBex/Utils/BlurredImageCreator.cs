using UnityEngine;

namespace Assets.MeldeBex.Utils
{
    /// <summary>
    /// Sits on the helper camera "BlurredImageCreatorCamera". Renders a texture into a render
    /// texture of the given (small) size and reads it back; shown scaled up, the copy looks blurred.
    /// </summary>
    public class BlurredImageCreator : MonoBehaviour
    {
        public Texture2D RTImage(Texture2D source, int width, int height)
        {
            RenderTexture renderTexture = new RenderTexture(width, height, 0);
            Graphics.Blit(source, renderTexture);

            RenderTexture previous = RenderTexture.active;
            RenderTexture.active = renderTexture;
            Texture2D image = new Texture2D(width, height, TextureFormat.RGB24, false, false);
            image.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            image.Apply();
            RenderTexture.active = previous;

            Destroy(renderTexture);
            return image;
        }
    }
}
