/*
 * Places and sizes one hint marker over one of the two stacked images. For a lower-image hint,
 * SetTexture must come before SetLocationOfHint, because the vertical shift is computed from that
 * texture.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
    public class BoostHintActor : MonoBehaviour
    {
        private Texture2D texture;
        private float widthOfBoostHint;

        public bool isTop;

        internal void DisableBoostActor()
        {
            gameObject.SetActive(false);
        }

        internal void SetLocationOfHint(Vector2 position)
        {
            // A top hint sits at the given point. Any other hint moves down by the distance
            // between the two images.
            transform.position = new Vector2(position.x, position.y - (isTop ? 0f : CoordinatesOfElements.GetDifferenceInYBetweenImages(texture)));
        }

        internal void SetTexture(Texture2D texture)
        {
            this.texture = texture;
        }

        internal void SetSize(float widthOfBoostHint)
        {
            this.widthOfBoostHint = widthOfBoostHint;
            // The visible world width is the orthographic size times 2 times the aspect ratio, so
            // the scale is that fraction of the visible width.
            float scale = widthOfBoostHint * Camera.main.orthographicSize * 2f * Screen.width / Screen.height;
            transform.localScale = new Vector3(scale, scale, 1f);
        }
    }
}
