/*
 * Keeps the two marker objects for one player tap. SetPosition moves the original to the tap and
 * shows the twin one image-distance lower. GetPositionOfMarkerInsideImageWithUnitsZeroToOne turns
 * the original's world position back into 0..1 image units for scoring. Start must run before
 * either method, because both read the TweakValuesHere component it looks up.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
    /// <summary>
    /// A mark placed by the player, with a twin shown at the same point of the lower image.
    /// </summary>
    public class MarkerActor : MonoBehaviour
    {
        [HideInInspector]
        public GameObject originalMarker;

        [HideInInspector]
        public GameObject twinMarker;

        [HideInInspector]
        public Collider2D originalMarkerCollider2D;

        private ImageController imageController;
        private TweakValuesHereFindDifferencesGame tweakValuesHereFindDifferencesGame;

        void Start()
        {
            imageController = GameObject.Find("GraphicsContainer").GetComponent<ImageController>();
            tweakValuesHereFindDifferencesGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereFindDifferencesGame>();
        }

        public void Dispose()
        {
            // Destroy takes effect at the end of the frame, so both objects can still be read
            // until then.
            Destroy(twinMarker);
            Destroy(originalMarker);
        }

        internal void SetPosition(Vector2 mousePositionInWorldCoordinates)
        {
            originalMarker.transform.position = mousePositionInWorldCoordinates;
            twinMarker.SetActive(true);
            // The twin is shown only once a position is set, and it sits exactly
            // GetDifferenceInYBetweenImages below, on the same spot of the lower image.
            twinMarker.transform.position = new Vector2(mousePositionInWorldCoordinates.x, mousePositionInWorldCoordinates.y - CoordinatesOfElements.GetDifferenceInYBetweenImages(tweakValuesHereFindDifferencesGame.normalTexture));
        }

        public Vector2 GetPositionOfMarkerInsideImageWithUnitsZeroToOne()
        {
            // Inverse of the mapping in CoordinatesOfElements.GetBoostHintPositions: x = 0.5 +
            // worldX / width and y = 1 - (worldY - halfTextHeight) / height. Example: width 5 and
            // world x 1.25 give 0.75, and a world y equal to the half text height gives 1, the
            // upper image's bottom edge. The width comes from the faulty texture and the height
            // from the normal one.
            return new Vector2(.5f + originalMarker.transform.position.x / CoordinatesOfElements.GetWidthOfAdInWorldCoordinates(tweakValuesHereFindDifferencesGame.faultyTexture)
                , 1f - ((originalMarker.transform.position.y - CoordinatesOfElements.GetHalfHeightOfTextArea(tweakValuesHereFindDifferencesGame.normalTexture))
                / CoordinatesOfElements.GetHeightOfAdInWorldCoordinates(tweakValuesHereFindDifferencesGame.normalTexture)));
        }
    }
}
