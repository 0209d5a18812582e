/*
 * Holds the block game's tunable values as inspector fields. Outside integration mode, Awake
 * replaces them with the sub-game loader's texture in slot 0 and with the application's game
 * values. Other components, such as the points calculator, read these fields after Awake.
 */
using Assets.AppEntities;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Services;
using UnityEngine;
using Utils;

namespace Assets.MeldeBex.Games.BlockGame
{


    class TweakValuesHereBlockGame : MonoBehaviour
    {
        [Range(5, 40)]
        public float gameDuration;

        public Texture2D texture;
        internal Texture2D GetTexture()
        {
            return texture;
        }

        [Range(0.1f, 1.0f)]
        public float timeBetweenHexagonAppearances;

        public int correctAnswerBonus;
        public int correctBlockReward;
        public int wrongBlockPenalty;

        public bool IsBoostActive;
        public bool isIntegration;

        // Use this for initialization
        void Awake()
        {
            if (!isIntegration)
            {
                // A missing texture keeps the one assigned in the inspector.
                Texture2D texture = SubGameLoaderScript.GetTexture2D(0);
                if (texture)
                    this.texture = texture;

                GameValues gameValues = ApplicationHandler.GetJalvariaApplication().gameValues;
                // Without game values, every inspector value stays in force.
                if (gameValues != null)
                {
                    correctAnswerBonus = gameValues.blockGameCorrectAnswerBonus;
                    wrongBlockPenalty = gameValues.blockGameLevel1WrongBlockPenalty;
                    // The reward is a tenth of the total points, so 100 gives 10 per block.
                    correctBlockReward = gameValues.blockGameTotalPoints / 10;
                    // The duration arrives in milliseconds, so 20000 becomes 20 seconds. The Range
                    // attribute only limits inspector editing and does not clamp this value.
                    gameDuration = gameValues.blockGameLevel1Duration / 1000f;
                    IsBoostActive = BoostService.IsBoostActive(BoostService.GetBoostType(SubGameLoaderScript.GetCurrentGameType()));
                }
            }
        }
    }
}
