/*
 * Holds the tunable settings of the find-differences game. Outside integration mode, Awake
 * overwrites them with the loaded textures, the difference positions and the server game values,
 * then sets up the boost hint. Other components find this component through the object named
 * "TweakValuesHere" and read its fields in their Start, which runs after Awake.
 */
using Assets.AppEntities;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Games;
using Assets.MeldeBex.Services;
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
	public class TweakValuesHereFindDifferencesGame : MonoBehaviour
	{
		public Texture2D normalTexture;

		public Texture2D faultyTexture;

		internal float gameDuration = 20f;

		internal int necessaryDifferences = 4;

		internal float zoomInTime = 2f;

		internal int pointsPerFoundDifferences = 25;

		public List<Vector2> differenceLocations;

		[Range(0.01f, 1f)]
		public float widthOfBoostHint = 0.3f;

		public bool IsBoostActive = false;

		public bool isIntegration = false;

		public BoostHintActor[] boostHintActors;

		private void Awake()
		{
			// In integration mode the inspector values stay as they are and the boost hint actors
			// are left untouched.
			if (isIntegration)
			{
				return;
			}
			Texture2D texture2D = SubGameLoaderScript.GetTexture2D(0);
			// A null texture from the loader keeps the inspector-assigned one.
			if (texture2D != null)
			{
				normalTexture = texture2D;
			}
			texture2D = SubGameLoaderScript.GetTexture2D(1);
			if (texture2D != null)
			{
				faultyTexture = texture2D;
			}
			AppGame appGame = SubGameLoaderScript.GetAppGame();
			differenceLocations = new List<Vector2>();
			if (appGame != null)
			{
				// The cast assumes the loaded game is a find-differences game; each server
				// position becomes one entry in the list.
				List<com.jalvaria.core.entities.game.Position> differences = ((com.jalvaria.core.entities.game.FindDifferencesGame)appGame.playSpResponse.game).differences;
				foreach (com.jalvaria.core.entities.game.Position difference in differences)
				{
					differenceLocations.Add(new Vector2(difference.x, difference.y));
				}
				GameValues gameValues = ApplicationHandler.GetJalvariaApplication().gameValues;
				// The duration arrives in milliseconds, so 20000 becomes 20 seconds.
				gameDuration = gameValues.findDifferencesLevel1Duration / 1000f;
				necessaryDifferences = gameValues.findDifferencesLevel1NeccessaryDifferences;
				zoomInTime = gameValues.findDifferencesZoomInTime;
				pointsPerFoundDifferences = gameValues.findDifferencesCorrectDifference;
				IsBoostActive = BoostService.IsBoostActive(BoostService.GetBoostType(SubGameLoaderScript.GetCurrentGameType()));
			}
			else
			{
				// Without a loaded game, a single placeholder location keeps the list non-empty
				// for InitializeBoost.
				differenceLocations.Add(new Vector2(1f, 1f));
			}
			InitializeBoost();
		}

		private void InitializeBoost()
		{
			// One difference is chosen at random, and every hint actor shows that same spot of the
			// faulty texture.
			Vector2 differenceLocation = differenceLocations[MathUtils.RandomInt(0, differenceLocations.Count - 1)];
			Vector2 boostHintPositions = CoordinatesOfElements.GetBoostHintPositions(widthOfBoostHint, faultyTexture, differenceLocation);
			foreach (BoostHintActor boostHintActor in boostHintActors)
			{
				if (IsBoostActive)
				{
					boostHintActor.SetTexture(faultyTexture);
					boostHintActor.SetSize(widthOfBoostHint);
					boostHintActor.SetLocationOfHint(boostHintPositions);
				}
				else
				{
					boostHintActor.DisableBoostActor();
				}
			}
		}
	}
}
