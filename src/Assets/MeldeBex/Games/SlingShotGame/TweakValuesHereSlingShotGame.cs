/*
 * Holds the sling-shot game's tuning values and texture. Awake takes the texture at media index 0
 * when one loads. When the application has game values, it overrides the duration, points and
 * penalty with them. Only after that does it initialize the block creator on the AdImage object.
 */
using System;

using UnityEngine;
using Assets.AppEntities;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Services;
using com.jalvaria.core.entities.game;

namespace Assets.MeldeBex.Games.SlingShotGame {
    class TweakValuesHereSlingShotGame : MonoBehaviour {
        public Texture2D texture;
        [Range(0.8f, 1)]
        public float scalingFactorOfBlocks;
        [Range(3f, 8f)]
        public int blocksInX;
        [Range(5, 40)]
        public int pointsPerCorrectStrip = 20;
        [Range(1, 40)]
        public int pointLossPerMistrail = 10;
        [Range(10, 30)]
        public float gameduration;
        [Range(0.1f, 3)]
        public float timeToTweenToTargetPosition;
        public Color32 GainedTextColor, LostTextColor;
        public bool IsBoostActive;
        

        internal Texture2D GetTexture() {
            // A missing Unity object tests false, so this loads the texture at media index 0 on
            // first use. It can still return null when no media paths are loaded.
            if (!texture) {
                texture = SubGameLoaderScript.GetTexture2D(0);
            }
            return texture;
        }

        void Awake() {
            Texture2D texture2d = SubGameLoaderScript.GetTexture2D(0);
            if(texture2d) {
                texture = texture2d;
            }

            GameValues gameValues = ApplicationHandler.GetJalvariaApplication().gameValues;

            if (gameValues != null) {
                // Durations arrive in milliseconds, so 20000 becomes 20 seconds. The Range
                // attributes only limit inspector input, not these assignments.
                gameduration = gameValues.slingShotLevel1Duration / 1000.0f;
                pointsPerCorrectStrip = gameValues.slingShotCorrectStrip;
                pointLossPerMistrail = gameValues.slingShotMistrailPenalty;
                IsBoostActive = BoostService.IsBoostActive(BoostService.GetBoostType(SubGameLoaderScript.GetCurrentGameType()));
            }

            GameObject.Find("AdImage").GetComponent<BlockCreatorTT>().Initialize();
        }
    }
}
