/*
 * Lets the player wipe an image clear by dragging. A one-byte-per-pixel alpha mask, sized to the
 * image's on-screen footprint, is bound to the mesh material as "_AlphaTex", and each touch stamps
 * circles and connecting bands into it. Update turns mouse input into ActMouseUpOrDown and
 * ActMouseDrag calls only while isTouchEnabled is set, converting world points to mask pixels.
 * Start must run before any input, because it builds the mask and the radius. The share of wiped
 * pixels feeds the score through getNumberOfPoints; integration mode flips the two mask values.
 */
using System;
using UnityEngine;
using Assets.AppEntities;
using Assets.MeldeBex.QuadResizing;
using Assets.MeldeBex.Games.Integration;
using Utils;

namespace Assets.MeldeBex.Games.RubberGame
{
    public class SteamWiper : MonoBehaviour
    {

        private static Logger logger = new Logger(typeof(SteamWiper));

        private float radiusOfSwipe;

        public Texture2D originalTexture;
        private Texture2D blurredTexture;
        private Texture2D alphaTexture;

        public MeshRenderer meshRenderer;

        public BoxCollider2D boxCollider2D;

        public SpriteRenderer originalImageSpriteRenderer;

        /// <summary>
        /// The byte written under a wiped pixel and counted as swiped. Start swaps both values in
        /// integration mode before the mask is first filled.
        /// </summary>
        private byte transparentColor = 255;
        private byte opaqueColor = 0;

        /// <summary>
        /// Row-major mask data, one byte per alphaTexture pixel, uploaded whole by
        /// ApplyAlphaTexture.
        /// </summary>
        private byte[] alphaPixels;

        private RenderTexture currentRT;      

        private int widthOfTextureSizeInPixelsOnScreen;
        private int heightOfTextureSizeInPixelsOnScreen;

        public GameObject gameObjectToBeBlurredAndRenderedToTexture;
        public GameObject clearImageGameObject;

        /// <summary>
        /// World size of the wipe area outside integration mode: 17.78 by 10 units, the view of a
        /// size 5 camera at 16:9. Integration mode replaces it with the collider bounds on each
        /// conversion.
        /// </summary>
        private Vector2 boxColliderSizeInWorldCoordinates = new Vector2(2f * 8.88888931f, 2f * 5);

        private Vector2 mousePositionInWorld;

        private int radius;

        private int numberOfSwipedPixels;
        /// <summary>
        /// The blurred copy is rendered at a tenth of each side, so 1920 by 1080 blurs at 192 by
        /// 108.
        /// </summary>
        private readonly int SCALE_DOWN_FACTOR_FOR_BLURRING = 10;

        public TweakValuesHereRubberGame tweakValuesHereRubberGame;

        internal bool isTouchEnabled;

        private bool hasMouseBeenDown;
        public bool isIntegration;

        private Vector2 previousFrameMousePosition;

        public BoostActorRubberGame boostActorRubberGame;

        private readonly String[] swipeSounds = { "wet_glass_vs2", "wet_glass_vs3", "wet_glass_vs4", "wet_glass_vs5" };
        private float TIME_BETWEEN_SOUND_PLAYS = 0.5f;
        private SoundSystem soundService;
        /// <summary>
        /// Reset to zero on press and release, so the first drag frame plays a sound.
        /// </summary>
        private float timeLeftToNextSoundPlay;

        public QuadResizing.MakeQuadFitScreen[] makeQuadFitScreen;        

        void Start()
        {
            soundService = GameObject.Find("SoundHolder").GetComponent<SoundSystem>();
            hasMouseBeenDown = false;

            // The tweak texture has to be in place before the mask size is computed from it.
            if (tweakValuesHereRubberGame != null)
            {
                originalTexture = tweakValuesHereRubberGame.GetTexture();
            }

            GetAdvertisementTextureSizeInPixelsOnScreen(originalTexture);

            if (isIntegration == false)
            {
                GameObject blurredImageCreatorCamera = GameObject.Find("BlurredImageCreatorCamera");

                blurredTexture = blurredImageCreatorCamera.GetComponent<Utils.BlurredImageCreator>().RTImage(originalTexture, originalTexture.width / SCALE_DOWN_FACTOR_FOR_BLURRING, originalTexture.height / SCALE_DOWN_FACTOR_FOR_BLURRING);

                // The camera is needed only to produce this one texture.
                Destroy(blurredImageCreatorCamera);

                clearImageGameObject.GetComponent<MeshRenderer>().material.mainTexture = blurredTexture;

                meshRenderer.materials[0].mainTexture = originalTexture;
            }

            // The mask matches the image's on-screen size rather than the texture size, so one
            // mask pixel covers about one screen pixel.
            alphaTexture = new Texture2D(widthOfTextureSizeInPixelsOnScreen, heightOfTextureSizeInPixelsOnScreen, TextureFormat.Alpha8, false);
            alphaTexture.filterMode = FilterMode.Point;

            alphaPixels = new byte[alphaTexture.width * alphaTexture.height];

            if (isIntegration == true)
            {
                isTouchEnabled = false;

                radius = Mathf.CeilToInt(0.03f * alphaTexture.width);
            }
            else
            {
                // The radius is a fraction of the mask width, scaled by the boost multiplier when
                // boost is active. With 0.03 and a width of 1280, 38.4 rounds up to 39 pixels.
                radius = Mathf.CeilToInt((float)tweakValuesHereRubberGame.radiusOfSwipe * alphaTexture.width * (tweakValuesHereRubberGame.IsBoostActive ? (float)tweakValuesHereRubberGame.boostMultiplier : 1));
            }


            if (isIntegration == true)
            {
                transparentColor = 0;
                opaqueColor = 255;
            }

            meshRenderer.materials[0].SetTexture("_AlphaTex", alphaTexture);

            BlurTheWholeImage();

            FitImagesToScreen();
        }

        private void FitImagesToScreen()
        {
            if (makeQuadFitScreen != null)
            {
                foreach (var quadResizer in makeQuadFitScreen)
                {
                    if (quadResizer != null)
                    {
                        quadResizer.Resize();
                    }
                }
            }
        }

        internal void EnableTouching()
        {
            isTouchEnabled = true;
        }

        /**
         * Returns the swiped share of the image multiplied by the base points
         **/

        public double getNumberOfPoints()
        {
            // Recounts first so that numberOfSwipedPixels is current. 40% swiped with basePoints
            // 100 returns 40.0.
            CalculatePercentageOfPaintedPixels();
            var imagePercentageSwiped = numberOfSwipedPixels / (double)alphaPixels.Length;

            double addedPoints = imagePercentageSwiped * tweakValuesHereRubberGame.basePoints;

            return addedPoints;
        }

        internal void BlurTheWholeImage()
        {
            SetAlphaPixels(opaqueColor);
        }

        internal void ClearTheWholeImage()
        {
            SetAlphaPixels(transparentColor);
        }


        /// <summary>
        /// Fills the whole mask with one value and uploads it at once.
        /// </summary>
        private void SetAlphaPixels(byte opacity)
        {
            for (int i = 0; i < alphaPixels.Length; i++)
            {
                alphaPixels[i] = opacity;
            }

            ApplyAlphaTexture();
        }

        /// <summary>
        /// Press and release both stamp one circle at the pointer and upload it. The position is
        /// stored as the start of the next drag segment.
        /// </summary>
        internal void ActMouseUpOrDown(Vector2 mousePositionInWorld, bool isMouseDownNotUp)
        {
            timeLeftToNextSoundPlay = 0;

            hasMouseBeenDown = isMouseDownNotUp;

            var textureCoordinates = WorldToTextureCoordinate(mousePositionInWorld);
            int previousX = (int)textureCoordinates.x;
            int previousY = (int)textureCoordinates.y;

            DrawCircle(previousX, previousY);
            ApplyAlphaTexture();

            previousFrameMousePosition = mousePositionInWorld;

            ShowParticles(mousePositionInWorld);

            // Only without tweak values, on release, does coverage above 95% show the text held by
            // the scene object of that name.
            if (isMouseDownNotUp == false && tweakValuesHereRubberGame == null)
            {
                var percentageOfSwipedWorld = CalculatePercentageOfPaintedPixels();
                if (percentageOfSwipedWorld > 0.95f)
                {
                    GameObject perfectAdActor = GameObject.Find("Perfekt!");

                    perfectAdActor.GetComponent<PerfectTextActor>().ShowText();
                }

            }
        }


        private void ShowParticles(Vector2 position)
        {

            if (tweakValuesHereRubberGame != null && tweakValuesHereRubberGame.IsBoostActive)
            {
                boostActorRubberGame.SetPosition(position);
                boostActorRubberGame.SetEmitting(false);
            }

        }

        private void SetParticlePosition(Vector2 position)
        {

            if (tweakValuesHereRubberGame != null && tweakValuesHereRubberGame.IsBoostActive)
            {
                boostActorRubberGame.SetPosition(position);
                boostActorRubberGame.SetEmitting(enabled);
            }
        }


        /// <summary>
        /// Plays a throttled swipe sound, stamps the current point, and joins it to the previous
        /// point with a filled band.
        /// </summary>
        internal void ActMouseDrag(Vector2 mousePositionInWorld)
        {
            timeLeftToNextSoundPlay -= Time.deltaTime;
            if (timeLeftToNextSoundPlay < 0)
            {
                timeLeftToNextSoundPlay = TIME_BETWEEN_SOUND_PLAYS;

                PlayRandomSound();
            }


            // A drag without a recorded press starts its segment at the current point.
            if (hasMouseBeenDown == false)
            {
                previousFrameMousePosition = new Vector2(mousePositionInWorld.x, mousePositionInWorld.y);

                hasMouseBeenDown = true;
            }

            var textureCoordinates = WorldToTextureCoordinate(mousePositionInWorld);
            float x1 = textureCoordinates.x;
            float y1 = textureCoordinates.y;

            Vector2 previousCoordinates = WorldToTextureCoordinate(previousFrameMousePosition);
            float previousX = previousCoordinates.x;
            float previousY = previousCoordinates.y;

            // The circle goes into alphaPixels before the distance check but becomes visible only
            // at a later ApplyAlphaTexture.
            DrawCircle((int)x1, (int)y1);

            int length = (int)Mathf.Ceil(Mathf.Sqrt((x1 - previousX) * (x1 - previousX) + (y1 - previousY) * (y1 - previousY)));

            // Under two mask pixels of movement the previous position is kept, so small moves add
            // up until a segment is long enough.
            if (length < 2)
            {
                return;
            }

            // Acos with the sign flip gives the direction from the current point back to the
            // previous one. Current (10,10) and previous (10,0) give a length of 10, an angle of
            // -90 degrees, cos 0 and sin -1.
            float angle = Mathf.Acos((previousX - x1) / length);
            if (y1 > previousY)
            {
                angle *= -1;
            }

            float cos = Mathf.Cos(angle);
            float sin = Mathf.Sin(angle);

            DrawLine(radius, length, x1, y1, angle, cos, sin);
            ApplyAlphaTexture();

            previousFrameMousePosition = mousePositionInWorld;

            SetParticlePosition(mousePositionInWorld);
        }
        /**
        *  A - - Z
        *  |  /  |
        *  Y - - X
        **/
        private void DrawLine(int radius, int lengthOfLine, float x1, float y1, float angle, float cosAngle, float sinAngle)
        {
            // Points 0 and 1 lie radius away on either side of the current point, and points 2 and
            // 3 on either side of the previous point at (x2, y2). Walking 0-1-2-3 goes round the
            // rectangle.
            IntVector2[] points = new IntVector2[4];
            points[0] = new IntVector2((int)(x1 - radius * sinAngle), (int)(y1 + radius * cosAngle));
            points[1] = new IntVector2((int)(x1 + radius * sinAngle), (int)(y1 - radius * cosAngle));

            float x2 = x1 + cosAngle * lengthOfLine;
            float y2 = y1 + sinAngle * lengthOfLine;

            points[2] = new IntVector2((int)(x2 + radius * sinAngle), (int)(y2 - radius * cosAngle));
            points[3] = new IntVector2((int)(x2 - radius * sinAngle), (int)(y2 + radius * cosAngle));

            //find most left point
            int indexOfA = 0;
            // A becomes the corner with the largest y, with ties going to the smaller x.
            for (int i = 1; i < points.Length; i++)
            {
                if (points[indexOfA].y <= points[i].y)
                {
                    if (points[indexOfA].y == points[i].y)
                    {
                        if (points[indexOfA].x > points[i].x)
                        {
                            indexOfA = i;
                        }
                    }
                    else
                    {
                        indexOfA = i;
                    }
                }
            }

            // Each row holds leftTop, leftBottom, rightTop and rightBottom of one horizontal band:
            // the top triangle below A, the middle part, and the bottom triangle ending at X.
            IntVector2[,] triangles = new IntVector2[3, 4];
            triangles[0, 0] = points[indexOfA];
            triangles[0, 2] = points[indexOfA];
            IntVector2 A = points[indexOfA];
            IntVector2 Z = points[GetNextIndex(indexOfA, true)];
            IntVector2 Y = points[GetNextIndex(indexOfA, false)];

            // Z becomes the neighbor with the smaller x so that it bounds the left side.
            if (Y.x < Z.x)
            {
                IntVector2 v = Z;
                Z = Y;
                Y = v;
            }

            IntVector2 X = points[GetNextIndex(GetNextIndex(indexOfA, true), true)];

            // Ax = top | Ay = left
            if (Z.y > Y.y)
            {
                // The top band ends at the higher of Z and Y; the other side gets the point on its
                // edge at that height.
                triangles[0, 1] = Z;
                triangles[0, 3] = IntVector2AtHeightY(A, Y, Z.y);
            }
            else
            {
                triangles[0, 3] = Y;
                triangles[0, 1] = IntVector2AtHeightY(A, Z, Y.y);
            }

            triangles[1, 0] = triangles[0, 1];
            triangles[1, 2] = triangles[0, 3];
            if (Z.y > Y.y)
            {
                triangles[1, 3] = Y;
                triangles[1, 1] = IntVector2AtHeightY(X, Z, Y.y);
            }
            else
            {
                triangles[1, 1] = Z;
                triangles[1, 3] = IntVector2AtHeightY(X, Y, Z.y);
            }

            triangles[2, 0] = triangles[1, 1];
            triangles[2, 2] = triangles[1, 3];
            triangles[2, 1] = X;
            triangles[2, 3] = X;

            // Rows start at the lower y of the left edge; a flat band draws nothing.
            for (int iteration = 0; iteration < 3; iteration++)
            {
                int amount = Mathf.Abs(triangles[iteration, 0].y - triangles[iteration, 1].y);
                int startY = Mathf.Min(triangles[iteration, 0].y, triangles[iteration, 1].y);
                if (amount == 0)
                {
                    continue;
                }
                for (int i = 0; i < amount; i++)
                {
                    int left, width;
                    ColumnsAtHeightY(triangles[iteration, 0], triangles[iteration, 1], triangles[iteration, 2], triangles[iteration, 3], i + triangles[iteration, 1].y, out left, out width);
                    for (int j = 0; j < width; j++)
                    {
                        DrawTransparentAtTextureCoordinates(left + j, startY + i);
                    }
                }
            }
        }

        /// <summary>
        /// A negative width draws nothing, because the column loop does not run.
        /// </summary>
        private void ColumnsAtHeightY(IntVector2 leftTop, IntVector2 leftBottom, IntVector2 rightTop, IntVector2 rightBottom, int y, out int start, out int width)
        {
            start = IntVector2AtHeightY(leftTop, leftBottom, y).x;
            width = IntVector2AtHeightY(rightTop, rightBottom, y).x - start;
        }

        /// <summary>
        /// Linear interpolation, with the endpoints swapped so that a is the higher one. With
        /// a(10,20), b(0,0) and y 5, the slope is 0.5 and the result is (2,5). A flat segment
        /// returns b's x.
        /// </summary>
        private IntVector2 IntVector2AtHeightY(IntVector2 a, IntVector2 b, int y)
        {
            if (a.y < b.y)
            {
                return IntVector2AtHeightY(b, a, y);
            }
            int deltaY = a.y - b.y;
            int deltaX = a.x - b.x;
            float m;
            if (deltaY != 0)
            {
                m = (float)deltaX / (float)deltaY;
            }
            else
            {
                m = 0;
            }
            int newX = b.x + (int)(m * (y - b.y));
            return new IntVector2(newX, y);
        }

        /**
        * Returns the index of the next value in the array
        * Wraping at end of array back to start
        **/
        private int GetNextIndex(int index, bool biggerNotSmaller)
        {
            // The ring holds four corners, so 3 steps up to 0 and 0 steps down to 3.
            if (biggerNotSmaller == true)
            {
                index++;
                if (index > 3)
                {
                    return index - 4;
                }
                else
                {
                    return index;
                }
            }
            else
            {
                index--;
                if (index < 0)
                {
                    return index + 4;
                }
                else
                {
                    return index;
                }
            }
        }

        /// <summary>
        /// Press wins over release, and release wins over hold, so each frame takes at most one
        /// action.
        /// </summary>
        void Update()
        {

            if (isTouchEnabled)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    ActMouseUpOrDown(Camera.main.ScreenToWorldPoint(Input.mousePosition), true);
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    ActMouseUpOrDown(Camera.main.ScreenToWorldPoint(Input.mousePosition), false);
                }
                else if (Input.GetMouseButton(0))
                {
                    ActMouseDrag(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }



        }

        private void PlayRandomSound()
        {
            soundService.PlaySoundEffect(this.swipeSounds[MathUtils.RandomInt(0, this.swipeSounds.Length - 1)]);
        }

        /// <summary>
        /// 300 of 1000 bytes equal to transparentColor returns 0.3.
        /// </summary>
        private float CalculatePercentageOfPaintedPixels()
        {
            int paintedPixels = 0;

            for (int i = 0; i < alphaPixels.Length; i++)
            {
                if (alphaPixels[i] == transparentColor)
                {
                    paintedPixels++;
                }
            }

            numberOfSwipedPixels = paintedPixels;

            return ((float)paintedPixels) / (alphaPixels.Length);
        }

        /// <summary>
        /// Stamps a filled disc; a radius of 2 covers 13 pixels. Pixels past the edges are dropped
        /// by the bounds check.
        /// </summary>
        private void DrawCircle(int coordX, int coordY)
        {
            for (int i = -radius; i <= radius; i++)
            {
                for (int j = -radius; j <= radius; j++)
                {
                    if (j * j + i * i <= radius * radius)
                    {
                        DrawTransparentAtTextureCoordinates(coordX + j, coordY + i);
                    }
                }
            }
        }

        private void ApplyAlphaTexture()
        {
            alphaTexture.LoadRawTextureData(alphaPixels);
            alphaTexture.Apply();
        }

        /// <summary>
        /// Row-major index: with a width of 1280, (3,2) is byte 2563.
        /// </summary>
        private void DrawTransparentAtTextureCoordinates(int x, int y)
        {
            if (x >= 0 && x < alphaTexture.width && y >= 0 && y < alphaTexture.height)
            {
                alphaPixels[y * alphaTexture.width + x] = transparentColor;
            }
        }

        /// <summary>
        /// Shifts by half the area and scales to mask pixels, so world x 0 maps to mask x width/2.
        /// Integration mode measures relative to this object's position.
        /// </summary>
        private Vector2 WorldToTextureCoordinate(Vector3 worldPosition)
        {
            if (isIntegration == true)
            {
                boxColliderSizeInWorldCoordinates = boxCollider2D.bounds.size;
            }

            float x;
            float y;
            if (isIntegration == true)
            {
                float XPOSITION = transform.position.x;
                float YPOSITION = transform.position.y;

                x = worldPosition.x - XPOSITION; //offset in x
                y = worldPosition.y - YPOSITION; //offset in y
            }
            else
            {
                // zoom is 16/9 divided by the screen aspect: 1 on a 16:9 screen and 1.333 on a 4:3
                // screen.
                float zoom = (1.7777778f) / (Screen.width) * (Screen.height); //16/9 = 1.777777 ---> because the original video comes in 16/9 format
                x = worldPosition.x * zoom;
                y = worldPosition.y * zoom;
            }

            float cameraCoordX = (x + boxColliderSizeInWorldCoordinates.x / 2) / boxColliderSizeInWorldCoordinates.x * alphaTexture.width;
            float cameraCoordY = (y + boxColliderSizeInWorldCoordinates.y / 2) / boxColliderSizeInWorldCoordinates.y * alphaTexture.height;

            return new Vector2(cameraCoordX, cameraCoordY);
        }

        /*
        *  @param texture The texture you want
        *  Stores the size the texture needs to be blown up to on screen, keeping its aspect ratio.
        */
        private void GetAdvertisementTextureSizeInPixelsOnScreen(Texture2D texture)
        {
            // A 1920 by 1080 texture on a 1280 by 1024 screen is limited by width and gives 1280
            // by 720.
            if ((float)Screen.width / texture.width <= (float)Screen.height / texture.height)
            {
                widthOfTextureSizeInPixelsOnScreen = Screen.width;
                heightOfTextureSizeInPixelsOnScreen = (int)((float)Screen.width / texture.width * texture.height);
            }
            else
            {
                widthOfTextureSizeInPixelsOnScreen = (int)((float)Screen.height / texture.height * texture.width);
                heightOfTextureSizeInPixelsOnScreen = Screen.height;
            }
        }
    }

}
