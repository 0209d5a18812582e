/*
 * Builds the two images of the find-differences game. Start reads both textures from
 * TweakValuesHere and instantiates two copies of the image prefab, each wrapped in a FaultyImage.
 * The first gets a sprite of the normal texture and the second one of the faulty texture; both are
 * then initialized, parented and named. The first Update positions them. Index 0 is always the
 * normal image on top, and index 1 the faulty image below.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
    public class ImageController : MonoBehaviour
    {
        public GameObject imagePrefab;

        private FaultyImage[] faultyImages;

        private bool isFirstTimeToRunUpdate;

        // internal params that do not change 
        private Texture2D faultyTexture;
        private Texture2D normalTexture;
        private TweakValuesHereFindDifferencesGame tweakValuesHereFindDifferencesGame;

        void Start()
        {
            GameObject tweakValuesHereObj = GameObject.Find("TweakValuesHere");
            tweakValuesHereFindDifferencesGame = tweakValuesHereObj.GetComponent<TweakValuesHereFindDifferencesGame>();

            if (tweakValuesHereFindDifferencesGame != null)
            {
                normalTexture = tweakValuesHereFindDifferencesGame.normalTexture;
                faultyTexture = tweakValuesHereFindDifferencesGame.faultyTexture;
            }

            isFirstTimeToRunUpdate = true;
            faultyImages = new FaultyImage[2];
            for (int i = 0; i < faultyImages.Length; i++)
            {
                faultyImages[i] = new FaultyImage();
                faultyImages[i].spriteGameObject = Instantiate(imagePrefab);
            }

            if (faultyTexture != null)
            {
                // Both sprites use the faulty texture's width and height as their rectangle, so
                // the normal texture must be at least that large. The pivot is the centre at 100
                // pixels per unit. Without a faulty texture, no sprite is set and the prefab's own
                // sprite stays.
                faultyImages[0].spriteGameObject.GetComponent<SpriteRenderer>().sprite =
                    Sprite.Create(normalTexture, new Rect(0f, 0f, faultyTexture.width, faultyTexture.height), new Vector2(0.5f, 0.5f), 100f, 0, SpriteMeshType.FullRect);

                faultyImages[1].spriteGameObject.GetComponent<SpriteRenderer>().sprite =
                    Sprite.Create(faultyTexture, new Rect(0f, 0f, faultyTexture.width, faultyTexture.height), new Vector2(0.5f, 0.5f), 100f, 0, SpriteMeshType.FullRect);
            }

            InitializeImageActors();
        }

        private void InitializeImageActors()
        {
            Transform parent = GameObject.Find("GraphicsContainer").transform;
            for (int i = 0; i < faultyImages.Length; i++)
            {
                // The width comes from the faulty texture and the height from the normal one. Only
                // index 0 is flagged as the normal image.
                faultyImages[i].Initialize(CoordinatesOfElements.GetWidthOfAdInPixels(faultyTexture), CoordinatesOfElements.GetHeightOfAdInPixels(normalTexture), i == 0);
                // Setting the parent keeps the world position and scale that Initialize gave the
                // sprite.
                faultyImages[i].spriteGameObject.transform.parent = parent;

                if (i == 0)
                {
                    faultyImages[i].spriteGameObject.name = "Normal Image";
                }
                else
                {
                    faultyImages[i].spriteGameObject.name = "Faulty Image";
                }
            }
        }

        void Update()
        {
            // for smoothing of array, one frame is necessary
            if (isFirstTimeToRunUpdate)
            {
                // Cleared at once, so the positioning runs on the first frame only.
                isFirstTimeToRunUpdate = false;
                for (int i = 0; i < faultyImages.Length; i++)
                {
                    faultyImages[i].UpdateSpritePositionOnScreen();
                }
            }
        }
    }
}
