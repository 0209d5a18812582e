/*
 * Runs the reels. Initialize, called from TweakValuesHereOneHandedBanditGame.Awake, copies the
 * settings and either prepares or hides the halos. Start then sizes the per-reel arrays and builds
 * a SliceActor for each reel; index 0 and the last index are fixed margin strips around the
 * playable reels. Each frame, Update starts another not-yet-started reel every 0.5 s in random
 * order, advances each spinning playable reel along an eased curve, and hands every reel's
 * position to its SliceActor. UserControls toggles spinning through ChangeIsWheelRotating, and
 * PointsCalculator reads the positions.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;
using Assets.MeldeBex.Utils;

namespace Assets.MeldeBex.Games.OneHandedBanditGame
{
    public class SliceController : MonoBehaviour
    {
        private Texture2D texture;
        public GameObject spritePrefab;
        public HaloController haloController;
        private float timeToRotateFullCircle;
        private int initialNumberOfTotalRolls;
        /// <summary>
        /// Each reel's downward scroll as a fraction of one ad height; the margin strips stay at 0.
        /// </summary>
        internal float[] coordinatesOfWheels;
        /// <summary>
        /// Each reel's phase within one full circle, advanced by deltaTime /
        /// timeToRotateFullCircle. It is kept while a reel is paused, so the reel resumes where it
        /// stopped.
        /// </summary>
        private float[] amountOfTimeSinceStartedWheelRotation;
        /// <summary>
        /// Automatic starts happen on the first frame after n × 0.5 s, where n is the number of
        /// reels already started.
        /// </summary>
        private float intervalBetweenInitialWheelRotations = 0.5f;
        internal int numberOfTotalRolls;
        private int numberOfWheelsRotatedAtLeastOnce;
        private SliceActor[] sliceActors;
        public Vector2 screenDimensions;
        private float marginPartsWidthFraction;
        /// <summary>
        /// Playable reels that have not started yet; players can toggle only reels that have been
        /// removed from this list.
        /// </summary>
        List<int> indexesOfWheelsNotRotatedYet = new List<int>();
        private int indexOfChosenRollForBoost;
        private TweakValuesHereOneHandedBanditGame tweakValuesHereScript;
        private bool[] isWheelRotating;
        private float timeFromStartOfGame;

        /// <summary>
        /// Both roll-count getters include the two margin strips, so 4 playable rolls give 6.
        /// </summary>
        internal float GetNumberOfRolls()
        {
            return numberOfTotalRolls;
        }

        public bool GetIsWheelRotating(int i)
        {
            return isWheelRotating[i];
        }

        internal Texture2D GetTexture()
        {
            return texture;
        }

        /// <summary>
        /// Must run before Start, which reads tweakValuesHereScript. It is called from the settings
        /// object's Awake after that object has applied its overrides.
        /// </summary>
        internal void Initialize()
        {
            tweakValuesHereScript = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereOneHandedBanditGame>();
            texture = tweakValuesHereScript.texture;
            timeToRotateFullCircle = tweakValuesHereScript.timeToRotateFullCircle;
            // The two extra slots hold the left and right margin strips.
            initialNumberOfTotalRolls = tweakValuesHereScript.numberOfRolls + 2;
            marginPartsWidthFraction = tweakValuesHereScript.marginPartsWidthFraction;
            if (tweakValuesHereScript.IsBoostActive)
            {
                haloController.InitializeHalos(tweakValuesHereScript.numberOfRolls, marginPartsWidthFraction);
            }
            else
            {
                haloController.gameObject.SetActive(false);
            }
        }

        void Start()
        {
            texture = tweakValuesHereScript.GetTexture();
            timeFromStartOfGame = 0f;
            numberOfTotalRolls = initialNumberOfTotalRolls;
            // A first pick that Update replaces with the last reel to start automatically; no reel
            // spins on the boost curve before that.
            indexOfChosenRollForBoost = MathUtils.RandomInt(1, numberOfTotalRolls - 2);
            coordinatesOfWheels = new float[numberOfTotalRolls];
            isWheelRotating = new bool[numberOfTotalRolls];
            amountOfTimeSinceStartedWheelRotation = new float[numberOfTotalRolls];
            indexesOfWheelsNotRotatedYet.Clear();
            for (int i = 0; i < coordinatesOfWheels.Length; i++)
            {
                coordinatesOfWheels[i] = 0f;
                isWheelRotating[i] = false;
                amountOfTimeSinceStartedWheelRotation[i] = 0f;
                // Reset on every pass; only the resulting zero matters.
                numberOfWheelsRotatedAtLeastOnce = 0;
                if (i != 0 && i != (numberOfTotalRolls - 1))
                {
                    indexesOfWheelsNotRotatedYet.Add(i);
                }
            }
            // Needs the arrays and numberOfTotalRolls set above.
            initializeSliceActors();
            screenDimensions = new Vector2(Screen.width, Screen.height);
            MeasureGameAndBrandDuration.StartGameDuration();
        }

        internal void ChangeIsWheelRotating(int indexOfTouchedWheel)
        {
            isWheelRotating[indexOfTouchedWheel] = !isWheelRotating[indexOfTouchedWheel];
        }

        internal int getNumberOfRolls()
        {
            return numberOfTotalRolls;
        }

        private void initializeSliceActors()
        {
            Transform spriteContainer = GameObject.Find("SliceActorContainer").transform;
            sliceActors = new SliceActor[numberOfTotalRolls];
            for (int i = 0; i < sliceActors.Length; i++)
            {
                sliceActors[i] = new SliceActor();
                sliceActors[i].spriteGameObject = Instantiate(spritePrefab);
                Vector2 firstPositionOfTextureOffset;
                Vector2 textureScale;
                if (i == 0)
                {
                    textureScale = new Vector2(marginPartsWidthFraction, 1f);
                    firstPositionOfTextureOffset = new Vector2(0f, 0f);
                }
                else if (i == sliceActors.Length-1)
                {
                    textureScale = new Vector2(marginPartsWidthFraction, 1f);
                    firstPositionOfTextureOffset = new Vector2((1f - marginPartsWidthFraction), 0f);
                }
                else
                {
                    // Playable reels split the texture between the margins equally. With 4 rolls
                    // and margin 0.026, each is 0.237 wide; reel 1 starts at 0.026 and reel 4 at
                    // 0.737, ending at 0.974, which is 1 minus the margin.
                    textureScale = new Vector2((1f - (marginPartsWidthFraction * 2f)) / ((float)(numberOfTotalRolls-2)), 1f);
                    firstPositionOfTextureOffset = new Vector2(marginPartsWidthFraction + (1f - marginPartsWidthFraction * 2f) * (i-1) / ((float)(numberOfTotalRolls - 2)), 0f);
                }
                sliceActors[i].Initialize(sliceActors.Length, texture, i, firstPositionOfTextureOffset, textureScale, CoordinatesOfElements.GetWidthOfAdtInPixels(texture), CoordinatesOfElements.GetHeightOfAdInPixels(texture));
                sliceActors[i].spriteGameObject.transform.SetParent(spriteContainer);
                if (i != 0 && i != (numberOfTotalRolls - 1))
                {
                    // The twin is cloned after Initialize, so it starts with the same scale and
                    // texture window.
                    sliceActors[i].spriteGameObjectTwin = Instantiate(sliceActors[i].spriteGameObject);
                    sliceActors[i].spriteGameObjectTwin.transform.SetParent(spriteContainer);
                }
            }
        }

        public bool HasWheelBeenRotatedAutomatically(int indexOfWheel)
        {
            // Also true for the margin indices, which never enter the list; UserControls excludes
            // those itself.
            return (!indexesOfWheelsNotRotatedYet.Contains(indexOfWheel));
        }

        // Update is called once per frame
        void Update()
        {
            StopWatchClock.Stop();
            timeFromStartOfGame += Time.deltaTime;

            //AUTOMATIC ROTATION
            if ((indexesOfWheelsNotRotatedYet.Count > 0) && (timeFromStartOfGame > (intervalBetweenInitialWheelRotations * numberOfWheelsRotatedAtLeastOnce)))
            {
                // The threshold is 0.5 × the number of starts so far. The first start happens on
                // the first frame, the next after 0.5 s, then after 1.0 s, and at most one reel
                // starts per frame.
                int indexToPickFromList = MathUtils.RandomInt(0, indexesOfWheelsNotRotatedYet.Count - 1);
                int indexOfWheelToBeRotated = indexesOfWheelsNotRotatedYet[indexToPickFromList];
                isWheelRotating[indexOfWheelToBeRotated] = true;
                // With boost on, the last reel to start becomes the boosted one: it is tinted
                // yellow and its halo pair is shown. The halo index is the reel index minus 1
                // because the halos skip the left margin strip.
                if ((indexesOfWheelsNotRotatedYet.Count == 1) && (tweakValuesHereScript.IsBoostActive))
                {
                    indexOfChosenRollForBoost = indexOfWheelToBeRotated;
                    sliceActors[indexOfChosenRollForBoost].spriteGameObject.GetComponent<MeshRenderer>().material.color = Color.yellow;
                    sliceActors[indexOfChosenRollForBoost].spriteGameObjectTwin.GetComponent<MeshRenderer>().material.color = Color.yellow;
                    haloController.SetActiveHalos(indexOfChosenRollForBoost - 1, true);
                    StartCoroutine(Timer.Start(0.5f, () =>
                    {
                        // The halo controller is destroyed and set to null here, so this restore
                        // of white runs only once.
                        if (haloController != null)
                        {
                            sliceActors[indexOfChosenRollForBoost].spriteGameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                            sliceActors[indexOfChosenRollForBoost].spriteGameObjectTwin.GetComponent<MeshRenderer>().material.color = Color.white;
                            Destroy(haloController.gameObject);
                            haloController = null;
                        }
                    }));
                    
                }
                indexesOfWheelsNotRotatedYet.Remove(indexOfWheelToBeRotated);
                numberOfWheelsRotatedAtLeastOnce++;

            }

            //WHEEL ROTATING
            for (int i = 1; i < coordinatesOfWheels.Length - 1; i++)
            {
                // Only playable reels are visited; the margin strips never spin.
                if (isWheelRotating[i])
                {
                    AnimationCurve speedCurve;
                    if ((indexOfChosenRollForBoost == i) && tweakValuesHereScript.IsBoostActive && indexesOfWheelsNotRotatedYet.Count == 0)
                    {
                        speedCurve = tweakValuesHereScript.boostSpeedCurve;
                    }
                    else
                    {
                        speedCurve = tweakValuesHereScript.speedCurve;
                    }
                    var numberOfSlowDowns = tweakValuesHereScript.numberOfSlowDowns;
                    amountOfTimeSinceStartedWheelRotation[i] += Time.deltaTime / timeToRotateFullCircle;
                    // Wraps the phase back into one circle.
                    if (amountOfTimeSinceStartedWheelRotation[i] >= 1)
                    {
                        amountOfTimeSinceStartedWheelRotation[i] -= 1;
                    }
                    // Splits each circle into numberOfSlowDowns equal segments. The first half of
                    // a segment uses curve(2f)/2 and the second half mirrors it as 1 - curve(2(1 -
                    // f))/2; the two halves meet at 0.5 when the curve maps 1 to 1.
                    int amountOfFullSlowDowns = (int)Mathf.Floor(amountOfTimeSinceStartedWheelRotation[i] * numberOfSlowDowns);
                    float fraction = MathUtils.Fraction(amountOfTimeSinceStartedWheelRotation[i] * numberOfSlowDowns);
                    float additionAmount;
                    if (fraction < 0.5)
                    {
                        additionAmount = speedCurve.Evaluate(fraction * 2f) / 2f;
                    }
                    else
                    {
                        additionAmount = 1 - speedCurve.Evaluate((1f - fraction) * 2f) / 2f;
                    }
                    // Example: phase 0.3 with 4 slow-downs gives 1.2, so segment 1 with fraction
                    // 0.2. With a linear curve the addition is 0.2, and the position is 0.25 +
                    // 0.2/4 = 0.3.
                    coordinatesOfWheels[i] = (1f / numberOfSlowDowns) * amountOfFullSlowDowns + additionAmount / numberOfSlowDowns;
                }
            }

            // Positions every reel, margins included, on every frame.
            for (int i = 0; i < coordinatesOfWheels.Length; i++)
            {
                sliceActors[i].UpdateSpritePositionOnScreen(coordinatesOfWheels[i]);
            }
        }

        public float GetCoordinatesOfWheels(int indexOfWheel)
        {
            return coordinatesOfWheels[indexOfWheel];
        }
    }
}
