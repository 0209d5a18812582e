/*
 * Turns mouse presses and drags on the image area into marker moves for the find-differences game.
 * OnMouseDown converts the screen point to world coordinates, folds touches on the lower image up
 * onto the upper one, and asks MarkersController which marker to pick up. Drags then move that
 * marker and its twin together. Release shrinks the marker back and, once every marker is out,
 * shows the finish button. The integration hand actor calls the Act methods directly, which
 * bypasses the OnMouse handlers and their interaction and time checks.
 */
using Assets.MeldeBex.Games;
using UnityEngine;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
	public class UserControls : MonoBehaviour
	{
		private MarkersController markersController;

		private MarkerActor activeMarkerActor;

		private ImageController imageController;

		/// <summary>
		/// Makes the finish button show only once, on the first release after all markers are out.
		/// </summary>
		private bool hasFertigButtonBeenActivated;

		public GameLogic gameLogic;

		private TweakValuesHereFindDifferencesGame tweakValuesHereFindDifferencesGame;

		/// <summary>
		/// Starts false in integration mode and stays false until the hand actor calls
		/// EnableInteraction.
		/// </summary>
		private bool isInteractionEnabled;

		private BoxCollider2D boxCollider2D;

		private void Start()
		{
			tweakValuesHereFindDifferencesGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereFindDifferencesGame>();
			if (tweakValuesHereFindDifferencesGame.isIntegration)
			{
				isInteractionEnabled = false;
			}
			else
			{
				isInteractionEnabled = true;
			}
			hasFertigButtonBeenActivated = false;
			markersController = GameObject.Find("MarkersContainer").GetComponent<MarkersController>();
			imageController = GameObject.Find("GraphicsContainer").GetComponent<ImageController>();
		}

		internal void EnableInteraction()
		{
			isInteractionEnabled = true;
		}

		private Vector2 getMousePositionWithAbsoluteYAxisInWorldCoordinates(Vector2 mousePositionInWorldCoordinates)
		{
			// Integration mode takes the image borders from IntegrationController instead of the
			// screen layout.
			if (tweakValuesHereFindDifferencesGame.isIntegration)
			{
				if (mousePositionInWorldCoordinates.y > IntegrationController.GetBottomBorderOfImageInWorldCoordinates())
				{
					return new Vector2(mousePositionInWorldCoordinates.x, mousePositionInWorldCoordinates.y);
				}
				return new Vector2(mousePositionInWorldCoordinates.x, mousePositionInWorldCoordinates.y + IntegrationController.GetDeltaYBetweenImages());
			}
			// Points above y = 0 are already on the upper image and pass through unchanged. Points
			// below are shifted up by half the bordered screen height minus half the text area
			// height, which lands them on the same spot of the upper image. Converting an already
			// shifted point again therefore leaves it as it is.
			if (mousePositionInWorldCoordinates.y > 0f)
			{
				return new Vector2(mousePositionInWorldCoordinates.x, mousePositionInWorldCoordinates.y);
			}
			return new Vector2(mousePositionInWorldCoordinates.x, mousePositionInWorldCoordinates.y + CoordinatesOfElements.GetHeightofScreenWithoutBordersInWorldCoordinates() / 2f - CoordinatesOfElements.GetHalfHeightOfTextArea(tweakValuesHereFindDifferencesGame.normalTexture));
		}

		internal void ActMouseDown(Vector2 position)
		{
			// Touches outside the image collider are ignored, so no marker is handed out for them.
			if (TestIfPositionIsInsideImage(position))
			{
				activeMarkerActor = markersController.WhichMarkerWasTouched(position);
				if (activeMarkerActor)
				{
					// The twin is first shown at pick-up; picking up doubles both sizes, and
					// ActMouseUp halves them again.
					activeMarkerActor.twinMarker.SetActive(true);
					activeMarkerActor.originalMarker.transform.localScale *= 2f;
					activeMarkerActor.twinMarker.transform.localScale *= 2f;
					SetActiveMarkerToMousePosition(position);
				}
			}
		}

		private bool TestIfPositionIsInsideImage(Vector2 position)
		{
			if (boxCollider2D == null)
			{
				// The collider is looked up by object name on first use and cached.
				boxCollider2D = GameObject.Find("Normal Image").GetComponent<BoxCollider2D>();
			}
			return boxCollider2D.bounds.Contains(position);
		}

		private void OnMouseDown()
		{
			if (isInteractionEnabled && gameLogic.isThereTimeLeftInGame)
			{
				ActMouseDown(getMousePositionWithAbsoluteYAxisInWorldCoordinates(Camera.main.ScreenToWorldPoint(Input.mousePosition)));
			}
		}

		private void SetActiveMarkerToMousePosition(Vector2 position)
		{
			Vector2 mousePositionWithAbsoluteYAxisInWorldCoordinates = getMousePositionWithAbsoluteYAxisInWorldCoordinates(position);
			float leftBorder;
			float rightBorder;
			float bottomBorder;
			float topBorder;
			if (!tweakValuesHereFindDifferencesGame.isIntegration)
			{
				// The allowed area is the upper image: centred horizontally at its width, and
				// running vertically from the top of the text area up by the image height.
				leftBorder = -CoordinatesOfElements.GetWidthOfAdInWorldCoordinates(tweakValuesHereFindDifferencesGame.faultyTexture) / 2f;
				rightBorder = -leftBorder;
				bottomBorder = CoordinatesOfElements.GetHalfHeightOfTextArea(tweakValuesHereFindDifferencesGame.normalTexture);
				topBorder = CoordinatesOfElements.GetHalfHeightOfTextArea(tweakValuesHereFindDifferencesGame.normalTexture) + CoordinatesOfElements.GetHeightOfAdInWorldCoordinates(tweakValuesHereFindDifferencesGame.normalTexture);
			}
			else
			{
				leftBorder = IntegrationController.GetLeftBorderOfImageInWorldCoordinates();
				rightBorder = IntegrationController.GetRightBorderOfImageInWorldCoordinates();
				bottomBorder = IntegrationController.GetBottomBorderOfImageInWorldCoordinates();
				topBorder = IntegrationController.GetTopBorderOfImageInWorldCoordinates();
			}
			// A position outside the borders leaves the marker where it was, so dragging past an
			// edge keeps it at the last valid spot.
			if (mousePositionWithAbsoluteYAxisInWorldCoordinates.x > leftBorder && mousePositionWithAbsoluteYAxisInWorldCoordinates.x < rightBorder && mousePositionWithAbsoluteYAxisInWorldCoordinates.y > bottomBorder && mousePositionWithAbsoluteYAxisInWorldCoordinates.y < topBorder)
			{
				activeMarkerActor.originalMarker.transform.position = new Vector3(mousePositionWithAbsoluteYAxisInWorldCoordinates.x, mousePositionWithAbsoluteYAxisInWorldCoordinates.y, 0f);
				if (tweakValuesHereFindDifferencesGame.isIntegration)
				{
					// In integration mode the twin follows at a fixed vertical distance below the
					// original.
					activeMarkerActor.twinMarker.transform.position = new Vector3(mousePositionWithAbsoluteYAxisInWorldCoordinates.x, mousePositionWithAbsoluteYAxisInWorldCoordinates.y - 3.140625f, 0f);
				}
				else
				{
					// Outside integration, the twin is placed by subtracting the same offset the
					// conversion added, which puts it on the matching spot of the lower image.
					activeMarkerActor.twinMarker.transform.position = new Vector3(mousePositionWithAbsoluteYAxisInWorldCoordinates.x, mousePositionWithAbsoluteYAxisInWorldCoordinates.y - CoordinatesOfElements.GetHeightofScreenWithoutBordersInWorldCoordinates() / 2f + CoordinatesOfElements.GetHalfHeightOfTextArea(tweakValuesHereFindDifferencesGame.normalTexture), 0f);
				}
			}
		}

		internal void ActMouseDrag(Vector2 position)
		{
			if (activeMarkerActor)
			{
				SetActiveMarkerToMousePosition(position);
			}
		}

		private void OnMouseDrag()
		{
			if (isInteractionEnabled && gameLogic.isThereTimeLeftInGame)
			{
				// Drag positions are passed unconverted; SetActiveMarkerToMousePosition does the
				// conversion.
				ActMouseDrag(Camera.main.ScreenToWorldPoint(Input.mousePosition));
			}
		}

		internal void ActMouseUp()
		{
			if (activeMarkerActor)
			{
				activeMarkerActor.originalMarker.transform.localScale /= 2f;
				activeMarkerActor.twinMarker.transform.localScale /= 2f;
				activeMarkerActor = null;
			}
			// The counter reaching zero means all markers have been handed out.
			if (!tweakValuesHereFindDifferencesGame.isIntegration && markersController.amountOfMarkersNotMovedYet == 0 && !hasFertigButtonBeenActivated)
			{
				hasFertigButtonBeenActivated = true;
				GameObject.Find("FertigButton").GetComponent<FertigButtonController>().SetFertigButtonActive(true);
			}
		}

		private void OnMouseUp()
		{
			// Unlike press and drag, release does not check the remaining time, so a marker still
			// held when time runs out is shrunk back.
			if (isInteractionEnabled)
			{
				ActMouseUp();
			}
		}
	}
}
