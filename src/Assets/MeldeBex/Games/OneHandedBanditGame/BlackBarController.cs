/*
 * Hides the area just above or below the ad behind a bar the size of the ad. Start picks top or
 * bottom from the object's name and replaces the sprite with a one-pixel crop pivoted at its
 * left-middle. It then sizes and places the bar once, and nothing moves it afterwards.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.OneHandedBanditGame
{
    public class BlackBarController : MonoBehaviour
    {
        private bool isTopBlackBar;
        private SpriteRenderer spriteRenderer;
        private SliceController sliceController;
        private TweakValuesHereOneHandedBanditGame tweakValuesHereScript;
        private Vector2 pivotPoint = new Vector2(0f, 0f);

        // Use this for initialization
        void Start()
        {
            tweakValuesHereScript = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereOneHandedBanditGame>();
            sliceController = GameObject.Find("GraphicsContainer").GetComponent<SliceController>();
            // Only the name "TopBlackBar" gives a top bar; any other name gives a bottom bar.
            if (name.Equals("TopBlackBar"))
            {
                isTopBlackBar = true;
            }
            else
            {
                isTopBlackBar = false;
            }
            spriteRenderer = GetComponent<SpriteRenderer>();
            pivotPoint = new Vector2(0f, 0.5f);
            // Rect(0, 0, 1, 1) keeps one texture pixel, so at 100 pixels per unit the sprite is
            // 0.01 units square and the scale below comes out as the ad size × 100.
            spriteRenderer.sprite = Sprite.Create(spriteRenderer.sprite.texture, new Rect(0, 0, 1, 1), pivotPoint, 100);
            UpdateBlackBarPosition();
        }

        private void UpdateBlackBarPosition()
        {
            transform.localScale = new Vector3((CoordinatesOfElements.GetWidthOfAdInWorldCoordinates(tweakValuesHereScript.GetTexture()) / spriteRenderer.sprite.bounds.size.x), (CoordinatesOfElements.GetHeightOfAdInWorldCoordinates(tweakValuesHereScript.GetTexture()) / spriteRenderer.sprite.bounds.size.y), 1);
            if (isTopBlackBar)
            {
                // The pivot is (0, 0.5), so x = -W/2 lines the bar's left edge up with the ad's,
                // and y = +H makes the bar span H/2 to 3H/2. That is just above the |y| < H/2 band
                // that UserControls counts as the ad; the bottom bar mirrors this.
                transform.position = new Vector3((-CoordinatesOfElements.GetWidthOfAdInWorldCoordinates(tweakValuesHereScript.GetTexture()) / 2), ((CoordinatesOfElements.GetHeightOfAdInWorldCoordinates(tweakValuesHereScript.GetTexture()))), -5);
            }
            else
            {
                transform.position = new Vector3((-CoordinatesOfElements.GetWidthOfAdInWorldCoordinates(tweakValuesHereScript.GetTexture()) / 2), (-CoordinatesOfElements.GetHeightOfAdInWorldCoordinates(tweakValuesHereScript.GetTexture())), -5);
            }
        }
    }
}
