/*
 * Builds blurred fill pieces around the advertisement quad from a downscaled render of the block
 * game's texture. In Start the BlurredImageCreator on the helper camera renders the texture at a
 * tenth of its size, and that camera is then destroyed. Five parallel arrays (texture fractions,
 * UV rects, world positions, pivots) describe slots 0 to 4: left, right, bottom and top strips
 * plus a full-screen piece. Objects for slots 1 to 4 are instantiated from the prototype and set
 * up through BlurredImageCollector.ScaleTexture. SetFullScreenBlurring later hides the strips and
 * shows the full-screen piece.
 */
using System;
using Assets.MeldeBex.Utils;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.MeldeBex.Games.BlockGame {
    public class BlurredBackgroundCreatorBlockGame : MonoBehaviour {

        private Texture2D texture;
        private TweakValuesHereBlockGame tweakValuesHereBlockGame;
        public GameObject BlurredBackgroundPrototype;
        private GameObject advertisementGameObject;
        public GameObject blurredImageCreatorCamera;
        /// <summary>
        /// Both texture dimensions are divided by this before the blur render; a 1024x512 texture
        /// gives a 102x51 image after the int cast.
        /// </summary>
        private readonly float SCALE_DOWN_FACTOR_FOR_BLURRING = 10;
        /// <summary>
        /// Indexed the same way in all five arrays: 0 left, 1 right, 2 bottom, 3 top, 4 full
        /// screen.
        /// </summary>
        private GameObject[] BlurredBackgrounds = new GameObject[5];
        private Rect[] blurredBackgroundRects = new Rect[5];
        private Vector3[] blurredBackgroundCoordinates = new Vector3[5];
        private Vector2[] blurredBackgroundPivots = new Vector2[5];
        private Vector2[] blurredBackgroundFractions = new Vector2[5];

        private void Start() {
            tweakValuesHereBlockGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereBlockGame>();
            texture = tweakValuesHereBlockGame.texture;
            advertisementGameObject = GameObject.Find("Advertisement");
            // Without a helper camera nothing is created, and SetFullScreenBlurring later finds
            // slot 4 null and does nothing.
            if (blurredImageCreatorCamera != null) {
                var blurredTexture = blurredImageCreatorCamera.GetComponent<BlurredImageCreator>().RTImage(
                texture,
                (int)(texture.width / SCALE_DOWN_FACTOR_FOR_BLURRING),
                (int)(texture.height / SCALE_DOWN_FACTOR_FOR_BLURRING)
                );
                Destroy(blurredImageCreatorCamera);
                // orthographicSize is half the view height, so this is half the view width in
                // world units.
                var widthInUnitsOfCam = Camera.main.orthographicSize / Screen.height * Screen.width;
                blurredBackgroundFractions[0] = new Vector2((widthInUnitsOfCam - advertisementGameObject.transform.localScale.x / 2) / widthInUnitsOfCam, 1);
                blurredBackgroundFractions[1] = blurredBackgroundFractions[0];
                // Vertical strips cover the gap between the ad's edge and the screen edge as a
                // share of the full height: with orthographic size 5 and an ad 6 units tall, (5 -
                // 3) / 5 / 2 = 0.2.
                blurredBackgroundFractions[2] = new Vector2(1, (Camera.main.orthographicSize - advertisementGameObject.transform.localScale.y / 2) / Camera.main.orthographicSize / 2);
                blurredBackgroundFractions[3] = blurredBackgroundFractions[2];
                blurredBackgroundFractions[4] = new Vector2(1, 1);
                // ScaleTexture uses each rect's x and y as the UV offset and the fraction as the
                // UV scale, so starting at 1 - fraction samples the right edge (rect 1) or the top
                // edge (rect 3) of the blurred image.
                blurredBackgroundRects[0] = new Rect(0, 0, blurredBackgroundFractions[0].x, 1);
                blurredBackgroundRects[1] = new Rect(1 - blurredBackgroundFractions[1].x, 0, blurredBackgroundFractions[1].x, 1);
                blurredBackgroundRects[2] = new Rect(0, 0, 1, blurredBackgroundFractions[2].y);
                blurredBackgroundRects[3] = new Rect(0, 1 - blurredBackgroundFractions[3].y, 1, blurredBackgroundFractions[3].y);
                // Only this rect's zero origin reaches the material; the full-screen piece samples
                // the whole image through its (1, 1) fraction.
                blurredBackgroundRects[4] = new Rect(0, 0, blurredTexture.width, blurredTexture.height);
                blurredBackgroundCoordinates[0] = new Vector3(-(1 - blurredBackgroundFractions[0].x) * Camera.main.orthographicSize / Screen.height * Screen.width, 0, -5);
                blurredBackgroundCoordinates[1] = new Vector3(1 * Camera.main.orthographicSize / Screen.height * Screen.width, 0, -5);
                // With orthographic size 5 and fraction 0.2, the top strip is centred at y = 5 *
                // 0.8 = 4 and, being 2 units tall, spans 3 to 5, just above the ad.
                blurredBackgroundCoordinates[2] = new Vector3(Camera.main.transform.position.x, -Camera.main.orthographicSize * (1 - blurredBackgroundFractions[2].y), -5);
                blurredBackgroundCoordinates[3] = new Vector3(Camera.main.transform.position.x, Camera.main.orthographicSize * (1 - blurredBackgroundFractions[3].y), -5);
                blurredBackgroundCoordinates[4] = new Vector3(0, 0, 0);
                blurredBackgroundPivots[0] = new Vector2(0, 0.5f);
                blurredBackgroundPivots[1] = new Vector2(1, 0.5f);
                blurredBackgroundPivots[2] = new Vector2(0.5f, 0);
                blurredBackgroundPivots[3] = new Vector2(0.5f, 1);
                blurredBackgroundPivots[4] = new Vector2(0.5f, 0.5f);
                // The loop starts at 1, so objects exist only for slots 1 to 4.
                for (var i = 1; i < BlurredBackgrounds.Length; i++) {
                    BlurredBackgrounds[i] = Instantiate<GameObject>(BlurredBackgroundPrototype);
                    BlurredBackgrounds[i].transform.parent = transform;
                    BlurredBackgrounds[i].gameObject.name = "Blurred " + i;
                    BlurredImageCollector blurredImageCollector = BlurredBackgrounds[i].GetComponent<BlurredImageCollector>();
                    blurredImageCollector.ScaleTexture(
                        blurredTexture,
                        blurredBackgroundRects[i],
                        blurredBackgroundFractions[i],
                        blurredBackgroundCoordinates[i],
                        blurredBackgroundPivots[i]
                    );
                    blurredImageCollector.transform.position = blurredBackgroundCoordinates[i];
                }
                // The full-screen piece starts hidden and is drawn behind everything else at
                // sorting order -10 until SetFullScreenBlurring switches to it.
                BlurredBackgrounds[4].SetActive(false);
                BlurredBackgrounds[4].GetComponent<MeshRenderer>().sortingOrder = -10;
            }
        }

        internal void SetFullScreenBlurring() {
            if (BlurredBackgrounds[4] != null) {
                BlurredBackgrounds[4].SetActive(true);
                for (var i = 1; i < 4; i++) {
                    BlurredBackgrounds[i].SetActive(false);
                }
            }
        }
    }
}
