/*
 * Holds the swap game's tuning values with inspector defaults. In Awake it swaps in the loaded
 * texture and the downloaded game values if present, then calls BlockCreator.Initialize so the
 * board is built from the final values.
 */
using Assets.AppEntities;
using System;
using UnityEngine;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Services;

namespace Assets.MeldeBex.Games.SwapGame
{
    internal class TweakValuesHereSwapGame : MonoBehaviour
    {
        /// <summary>
        /// Range only limits inspector input; values copied from the game data in Awake are not
        /// clamped.
        /// </summary>
        [Range(0.02f, 0.3f)]
        public float timeToTweenToTargetPosition;
        public Texture2D texture;
        [Range(0.9f, 1)]
        public float scalingFactorOfBlocks;
        [Range(2, 5)]
        public int blocksInX, blocksInY;
        public bool IsBoostActive = true;

        [Range(2, 3)]
        public int amountOfConnectedBlocks = 3;
        [Range(5, 20)]
        public float gameduration = 10f;
        public int startPoints = -20;
        public int pointsPerTile = 10;

        internal Texture2D GetTexture()
        {
            return texture;
        }

        void Awake()
        {
            // A missing loaded texture keeps the inspector texture.
            var texture = SubGameLoaderScript.GetTexture2D(0);
            if (texture)
            {
                this.texture = texture;
            }

            var jalvariaApp = ApplicationHandler.GetJalvariaApplication();
            if (jalvariaApp != null)
            {
                var gameValues = jalvariaApp.gameValues;
                if (gameValues != null)
                {
                    amountOfConnectedBlocks = gameValues.swapBoundTiles;
                    // The duration arrives in milliseconds: 15000 becomes 15 seconds.
                    gameduration = gameValues.swapLevel1Duration / 1000f;
                    IsBoostActive = BoostService.IsBoostActive(BoostService.GetBoostType(SubGameLoaderScript.GetCurrentGameType()));
                    startPoints = gameValues.swapStartPoints;
                    pointsPerTile = gameValues.swapPointsPerTile;
                }
            }
            // Must come last so BlockCreator reads the overwritten values.
            GameObject.Find("AdImage").GetComponent<BlockCreator>().Initialize();
        }
    }
}
