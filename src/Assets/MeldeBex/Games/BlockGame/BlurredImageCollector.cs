/*
 * Maps part of a texture onto this mesh and sizes the mesh to a fraction of the camera's visible
 * area.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.BlockGame {
    class BlurredImageCollector : MonoBehaviour {

        internal void ScaleTexture(Texture2D texture, Rect rect, Vector2 fraction, Vector3 coordinates, Vector2 pivot) {
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            meshRenderer.material.mainTexture = texture;
            meshRenderer.material.mainTextureOffset = new Vector2(rect.x, rect.y);
            meshRenderer.material.mainTextureScale = new Vector2(fraction.x, fraction.y);
            // The fraction is the share of the screen covered, so dividing the full screen size by
            // its reciprocal yields the scale.
            var horizontalDivisor = 1 / fraction.x;
            var verticalDivisor = 1 / fraction.y;
            var screenHeightInUnits = Camera.main.orthographicSize * 2;
            var screenWidthInUnits = screenHeightInUnits / Screen.height * Screen.width;
            // With orthographic size 5 on a 1920x1080 screen the view is 17.78 x 10 units, so
            // fraction (1, 0.2) gives a scale of 17.78 x 2.
            transform.localScale = new Vector3(screenWidthInUnits / horizontalDivisor, screenHeightInUnits / verticalDivisor, 1);
            transform.position = coordinates;
        }
    }
}
