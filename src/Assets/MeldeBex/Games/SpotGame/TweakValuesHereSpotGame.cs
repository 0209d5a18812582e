/*
 * Holds the spot game's score range, video location, question and duration. Awake replaces the
 * video name with a file URL to media path 0. It also sets the duration and the maximum score from
 * the application's game values, converting milliseconds to seconds.
 */
using System;
using UnityEngine;
using Assets.AppEntities;
using Assets.MeldeBex.Application;

namespace Assets.MeldeBex.Games.SpotGame {
    public class TweakValuesHereSpotGame : MonoBehaviour {
		[Range(0,100)]
		public int minimumScore;
		[Range(100,500)]
		public int maximumScore = 300;
		public string nameOfVideoClip = "480p.mp4";
		public string question;
		public string[] answers;
		public float gameDuration = 15f;

		internal int getMaximumScore() {
			return maximumScore;
		}

		internal int getMinimumScore () {
			return minimumScore;
		}

        void Awake() {
            GameValues gameValues = ApplicationHandler.GetJalvariaApplication().gameValues;
            nameOfVideoClip = "file://" + SubGameLoaderScript.GetMediaPaths()[0];
            gameDuration = gameValues.spotDuration / 1000.0f;
            maximumScore = gameValues.spotPoints;
        }
	}
}
