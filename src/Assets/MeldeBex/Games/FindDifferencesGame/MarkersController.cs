/*
 * Manages the five draggable markers of the find-the-differences game. Start builds each marker as
 * an original plus a hidden twin copy, parked in a row below and above the images.
 * WhichMarkerWasTouched decides which marker a touch picks up: a touch on an already placed marker
 * returns that marker, and any other touch hands out the next unused one, counting
 * amountOfMarkersNotMovedYet down from 5 to 0. The input code reads that counter to know when
 * every marker is out, and GetMarkerCoordinatesComparedToAdInZeroToOneCoordinates reports only the
 * markers handed out so far.
 */
using Assets.AppEntities;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Games;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
	public class MarkersController : MonoBehaviour
	{
		/// <summary>
		/// Sets the array length, the starting value of the countdown and the centring of the
		/// parking row.
		/// </summary>
		public readonly int amountOfMarkers = 5;

		/// <summary>
		/// Marker size as a fraction of the screen height without borders; it is converted to world
		/// units when the markers are built.
		/// </summary>
		private float markerRadius = 0.04f;

		public Texture2D markerTexture;

		public GameObject markerPrefab;

		/// <summary>
		/// One actor component per marker, all added to the markers container; markers are handed
		/// out from the last index downwards.
		/// </summary>
		private MarkerActor[] markerActors;

		private readonly string markerName = "Marker";

		private float markerRadiusInWorldCoordinates;

		private GameObject markersContainer;

		private List<Vector2> markerCoordinatesComparedToAdvertisementInZeroToOneCoordinates = new List<Vector2>();

		/// <summary>
		/// Markers still waiting in the parking row; indices from this value up to amountOfMarkers
		/// - 1 are the ones already handed out.
		/// </summary>
		internal int amountOfMarkersNotMovedYet;

		private HashSet<MarkerActor> touchDownedMarkersOnAdvertisementImage = new HashSet<MarkerActor>();

		private TweakValuesHereFindDifferencesGame tweakValuesHereFindDifferencesGame;

		private ImageController imageController;

		private void Start()
		{
			tweakValuesHereFindDifferencesGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereFindDifferencesGame>();
			imageController = GameObject.Find("GraphicsContainer").GetComponent<ImageController>();
			markersContainer = GameObject.Find("MarkersContainer");
			markerActors = new MarkerActor[amountOfMarkers];
			amountOfMarkersNotMovedYet = amountOfMarkers;
			InitializeMarkers();
			touchDownedMarkersOnAdvertisementImage.Clear();
		}

		private void InitializeMarkers()
		{
			for (int i = 0; i < markerActors.Length; i++)
			{
				markerActors[i] = markersContainer.AddComponent<MarkerActor>();
				markerActors[i].originalMarker = Instantiate(markerPrefab);
				markerActors[i].originalMarker.name = markerName;
				markerActors[i].originalMarker.transform.parent = markersContainer.transform;
				markerActors[i].originalMarkerCollider2D = markerActors[i].originalMarker.GetComponentInChildren<Collider2D>();
				SpriteRenderer markerSpriteRenderer = markerActors[i].originalMarker.GetComponent<SpriteRenderer>();
				// In integration mode the markers start invisible and are shown one by one as they
				// are handed out.
				if (tweakValuesHereFindDifferencesGame.isIntegration)
				{
					markerSpriteRenderer.enabled = false;
				}
				// Recomputed on each pass with the same result; for example 0.04 times a height of
				// 10 world units gives 0.4.
				markerRadiusInWorldCoordinates = markerRadius * CoordinatesOfElements.GetHeightofScreenWithoutBordersInWorldCoordinates();
				// Dividing by the sprite's own size makes the sprite span the marker radius in
				// world units, whatever its pixel size.
				markerSpriteRenderer.transform.localScale = new Vector3(markerRadiusInWorldCoordinates / markerSpriteRenderer.sprite.bounds.size.x, markerRadiusInWorldCoordinates / markerSpriteRenderer.sprite.bounds.size.y, 1f);
				// Lays the markers out in a row centred on x = 0, spaced 1.5 radii apart: with
				// five markers, i = 0 gives -3 radii and i = 4 gives +3 radii. Originals park
				// below the centre line and twins at the mirrored height above.
				markerActors[i].originalMarker.transform.position = new Vector2(markerRadiusInWorldCoordinates * 1.5f * (i - (amountOfMarkers - 1f) / 2f), -CoordinatesOfElements.GetTopOrBottomTextOffsetYInWorldCoordinates(tweakValuesHereFindDifferencesGame.normalTexture));
				// The twin is a copy of the already scaled original, so it inherits its size and
				// sprite state; it stays hidden until its marker is first picked up.
				markerActors[i].twinMarker = Instantiate(markerActors[i].originalMarker);
				markerActors[i].twinMarker.name = markerName;
				markerActors[i].twinMarker.transform.position = new Vector2(markerRadiusInWorldCoordinates * 1.5f * (i - (amountOfMarkers - 1f) / 2f), CoordinatesOfElements.GetTopOrBottomTextOffsetYInWorldCoordinates(tweakValuesHereFindDifferencesGame.normalTexture));
				markerActors[i].twinMarker.transform.parent = markersContainer.transform;
				markerActors[i].twinMarker.SetActive(false);
				RandomizeAngle(markerActors[i].originalMarker.transform);
				RandomizeAngle(markerActors[i].twinMarker.transform);
			}
		}

		private void RandomizeAngle(Transform t)
		{
			t.eulerAngles = new Vector3(0f, 0f, MathUtils.RandomFloat(0f, 360f));
		}

		internal MarkerActor WhichMarkerWasTouched(Vector2 mousePositionInWorldCoordinatesWithAbsoluteYAxis)
		{
			touchDownedMarkersOnAdvertisementImage.Clear();
			foreach (MarkerActor markerActor in markerActors)
			{
				// Original colliders are switched on only for this one overlap query and switched
				// off right after, so they stay disabled the rest of the time.
				markerActor.originalMarkerCollider2D.enabled = true;
			}
			Collider2D[] touchedColliders = Physics2D.OverlapPointAll(mousePositionInWorldCoordinatesWithAbsoluteYAxis);
			foreach (MarkerActor markerActor in markerActors)
			{
				markerActor.originalMarkerCollider2D.enabled = false;
			}
			if (touchedColliders.Length > 0)
			{
				foreach (MarkerActor markerActor in markerActors)
				{
					foreach (Collider2D touchedCollider in touchedColliders)
					{
						if (markerActor.originalMarkerCollider2D == touchedCollider)
						{
							// The set keeps each marker once, even if more than one hit collider
							// matches it.
							touchDownedMarkersOnAdvertisementImage.Add(markerActor);
						}
					}
				}
				if (touchDownedMarkersOnAdvertisementImage.Count > 0)
				{
					MarkerActor nearestMarker = null;
					// Starting bound for the nearest search; a touched marker farther than 1000
					// units would never be picked, leaving null.
					float smallestDistance = 1000f;
					{
						// When several overlapping markers are hit, the one whose centre is
						// closest to the touch wins.
						foreach (MarkerActor touchedMarker in touchDownedMarkersOnAdvertisementImage)
						{
							float distance = Vector2.Distance(touchedMarker.originalMarker.transform.position, mousePositionInWorldCoordinatesWithAbsoluteYAxis);
							if (distance < smallestDistance)
							{
								smallestDistance = distance;
								nearestMarker = touchedMarker;
							}
						}
						return nearestMarker;
					}
				}
				// A touch that hits colliders but no marker is handled like a touch on empty
				// image.
				return MoveNewMarkerOverImage();
			}
			return MoveNewMarkerOverImage();
		}

		private MarkerActor MoveNewMarkerOverImage()
		{
			// Once all five markers are handed out this returns null and the touch picks up
			// nothing.
			if (amountOfMarkersNotMovedYet > 0)
			{
				// Counting down means the first call returns index 4 and the fifth call returns
				// index 0.
				amountOfMarkersNotMovedYet--;
				if (tweakValuesHereFindDifferencesGame.isIntegration)
				{
					MarkerActor markerActor = markerActors[amountOfMarkersNotMovedYet];
					markerActor.originalMarker.GetComponent<SpriteRenderer>().enabled = true;
					markerActor.twinMarker.GetComponent<SpriteRenderer>().enabled = true;
					RandomizeAngle(markerActor.originalMarker.transform);
					RandomizeAngle(markerActor.twinMarker.transform);
				}
				return markerActors[amountOfMarkersNotMovedYet];
			}
			return null;
		}

		public List<Vector2> GetMarkerCoordinatesComparedToAdInZeroToOneCoordinates()
		{
			markerCoordinatesComparedToAdvertisementInZeroToOneCoordinates.Clear();
			// Covers exactly the handed-out markers; with two handed out the counter is 3, so
			// indices 3 and 4 are reported.
			for (int i = amountOfMarkersNotMovedYet; i < amountOfMarkers; i++)
			{
				markerCoordinatesComparedToAdvertisementInZeroToOneCoordinates.Add(markerActors[i].GetPositionOfMarkerInsideImageWithUnitsZeroToOne());
			}
			// The same list instance is cleared and refilled on every call, so a caller that keeps
			// it sees it change.
			return markerCoordinatesComparedToAdvertisementInZeroToOneCoordinates;
		}
	}
}
