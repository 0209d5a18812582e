#pragma warning disable 0649
using System;
using UnityEngine;
using Assets.MeldeBex.Services;

namespace Assets.MeldeBex.Games.RubberGame
{
    public class TweakValuesHereRubberGame : MonoBehaviour
    {
        [Range(1, 15)]
        public float gameDuration = 10;
        public string questionText = "Question appers here after loading";

        //The answer which is correct in this case
        [Range(0, 3)]
        public int indexOfRightAnswer;
        public string Answer0Text = "FIRST";
        public string Answer1Text = "SECOND";
        public string Answer2Text = "THIRD";
        public string Answer3Text = "FOURTH";

        public Texture2D texture;

        /// <summary>
        /// The Range attribute does not cover the default of 0.03; Awake overwrites the value with
        /// a server fraction when game values exist.
        /// </summary>
        [Range(10, 80)]
        public double radiusOfSwipe = 0.03;

        //You can tweak in here how long the question should be showed at the beginning
        [Range(1, 10)]
        public float timeToShowQuestionAtStart = 3;

        internal int basePoints;
        internal double correctAnswerMultiplier;

        internal double boostMultiplier;

        /// <summary>
        /// Runs in Awake so that the texture and values are set before SteamWiper.Start reads them.
        /// </summary>
        void Awake()
        {
            Texture2D loadedTexture = SubGameLoaderScript.GetTexture2D(0);
            if (loadedTexture)
            {
                texture = loadedTexture;
            }

            AppEntities.GameValues gameValues = Application.ApplicationHandler.GetJalvariaApplication().gameValues;
            // Without game values, basePoints and the multipliers stay at 0, so the score is 0 and
            // the boost radius would be 0.
            if (gameValues != null)
            {
                // The server sends the duration in milliseconds. For example, 10000 becomes 10
                // seconds.
                gameDuration = gameValues.rubberLevel1Duration / 1000.0f; //converting milliseconds from webservice into seconds
                radiusOfSwipe = gameValues.rubberLevel1Area; //this is a percentage-value for the brush area
                basePoints = gameValues.rubberBasePoints;

                correctAnswerMultiplier = gameValues.rubberCorrectAnswerMultiplier; //this is a multiplier
                boostMultiplier = gameValues.rubberBoostAreaModificator; //this is a multiplier
                IsBoostActive = BoostService.IsBoostActive(BoostService.GetBoostType(SubGameLoaderScript.GetCurrentGameType()));
            }
        }

        public bool IsBoostActive;

        internal Texture2D GetTexture() { return texture; }
    }
}
