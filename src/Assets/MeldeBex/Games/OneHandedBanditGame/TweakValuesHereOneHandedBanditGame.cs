/*
 * Holds the reel game's tunable settings and overrides them in Awake from the loaded texture and
 * the application's game values. It then calls SliceController.Initialize so the reels read the
 * final values before any Start runs.
 */
using System;
using Assets.AppEntities;
using Assets.MeldeBex.Services;
using UnityEngine;

namespace Assets.MeldeBex.Games.OneHandedBanditGame
{
    public class TweakValuesHereOneHandedBanditGame : MonoBehaviour
    {
        public AnimationCurve speedCurve;
        public Texture2D texture;
        public bool IsBoostActive;
        public AnimationCurve boostSpeedCurve;
        /// <summary>
        /// The Range attributes limit only Inspector input; values copied from game values in Awake
        /// are not clamped.
        /// </summary>
        [Range(10.0f, 25.0f)]
        public float gameDuration = 15f;
        [Range(1f, 5f)]
        public float timeToRotateFullCircle = 1.8f;
        [Range(1, 8)]
        public int numberOfSlowDowns = 4;
        [Range(3, 7)]
        public int numberOfRolls = 4;
        [Range(0f, 0.5f)]
        public float marginPartsWidthFraction = 0.026f;
        [Range(0, 200)]
        public int basePoints = 50;
        [Range(0, 100)]
        public int extraPointsPerRoll = 20;
        [Range(1, 5)]
        public float zoomInTime = 2.5f;

        internal Texture2D GetTexture()
        {
            return texture;
        }

        void Awake()
        {
            Texture2D loadedTexture = SubGameLoaderScript.GetTexture2D(0);
            // Uses Unity's object truthiness, so a missing or destroyed texture leaves the
            // Inspector texture in place.
            if (loadedTexture)
            {
                texture = loadedTexture;
            }

            GameValues gameValues = Application.ApplicationHandler.GetJalvariaApplication().gameValues;
            if (gameValues != null)
            {
                basePoints = gameValues.oneHandedBasePoints;
                // Game values give durations in milliseconds; dividing by 1000 gives the seconds
                // used here, so 15000 becomes 15.
                gameDuration = gameValues.oneHandedLevel1Duration / 1000f;
                numberOfRolls = gameValues.oneHandedLevel1RollAmount;
                timeToRotateFullCircle = gameValues.oneHandedLevel1RollerSpeed / 1000f;
                extraPointsPerRoll = gameValues.oneHandedPerRollBonus;
                marginPartsWidthFraction = (float)gameValues.oneHandedMarginPartsWidth;
                IsBoostActive = BoostService.IsBoostActive(BoostService.GetBoostType(SubGameLoaderScript.GetCurrentGameType()));
            }

            // Must follow the overrides above, because Initialize reads the roll count, margin,
            // speed and boost flag from this object.
            GameObject.Find("GraphicsContainer").GetComponent<SliceController>().Initialize();
        }
    }
}
