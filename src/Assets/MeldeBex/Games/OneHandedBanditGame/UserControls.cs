/*
 * Turns clicks into reel toggles. A press of any of the three mouse buttons is converted to world
 * space, checked against the ad's vertical band, and mapped to a playable reel by its x position.
 * The toggle then goes to SliceController.ChangeIsWheelRotating if that reel has already been
 * started automatically.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.OneHandedBanditGame
{
    public class UserControls : MonoBehaviour
    {

        private SliceController sliceController;
        private Texture2D texture;
        public TweakValuesHereOneHandedBanditGame tweakValuesHereOneHandedBanditGame;
        private float marginWidth;
        private float adWorldWidth;

        // Use this for initialization
        void Start()
        {
            sliceController = GameObject.Find("GraphicsContainer").GetComponent<SliceController>();
            texture = sliceController.GetTexture();
            marginWidth = tweakValuesHereOneHandedBanditGame.marginPartsWidthFraction;
            // World width of the playable reels, taking the screen width as 10·W/H units and
            // removing both margins.
            adWorldWidth = 10f * Screen.width / Screen.height * (1f - marginWidth * 2f); 
        }

        void Update()
        {
            if ((Input.GetMouseButtonDown(0)) || (Input.GetMouseButtonDown(1)) || (Input.GetMouseButtonDown(2)))
            {
                Vector3 clickedPositionOfMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Counts as inside when |y| is under half the ad's world height, a band centred on
                // y = 0.
                bool isMouseClickedInsideAdsArea = (Mathf.Abs(clickedPositionOfMouse.y) < CoordinatesOfElements.GetHeightOfAdInWorldCoordinates(texture) / 2);
                if (isMouseClickedInsideAdsArea)
                {
                    var fractionAlongX = (clickedPositionOfMouse.x + adWorldWidth / 2) / adWorldWidth;
                    int estimatedWheelIndex;
                    if ((fractionAlongX >= 0) && (fractionAlongX <= 1))
                    {
                        // Example with 4 playable reels: fraction 0.6 gives 0.6 × 4 + 1 = 3.4,
                        // truncated to reel 3. Fraction 1 gives 5, the right margin, which is
                        // rejected below.
                        estimatedWheelIndex = ((int)(fractionAlongX * (sliceController.numberOfTotalRolls - 2) + 1));
                    }
                    else
                    {
                        // Index 0 is a margin strip, so the bounds check below rejects clicks
                        // outside the reels.
                        estimatedWheelIndex = 0;
                    }
                    bool isTouchWithinWheelBounds = (estimatedWheelIndex != 0 && estimatedWheelIndex != (sliceController.numberOfTotalRolls - 1));
                    if (isTouchWithinWheelBounds && sliceController.HasWheelBeenRotatedAutomatically(estimatedWheelIndex))
                    {
                        sliceController.ChangeIsWheelRotating(estimatedWheelIndex);
                    }
                }
            }
        }
    }
}
