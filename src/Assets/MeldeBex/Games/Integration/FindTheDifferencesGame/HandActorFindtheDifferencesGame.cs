/*
 * Replays integration finger gestures through UserControls' Act methods, using the hand's world
 * position as the touch point. While the finger is down, Update sends a drag every frame. Lifting
 * the finger also enables real user interaction.
 */
using Assets.MeldeBex.Games;
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration.FindTheDifferencesGame
{
	internal class HandActorFindtheDifferencesGame : MonoBehaviour
	{
		private bool isDragging;

		public Assets.MeldeBex.Games.FindDifferencesGame.UserControls userControls;

		private void Start()
		{
			isDragging = false;
		}

		public void TapWithFinger()
		{
			userControls.ActMouseDown(transform.position);
			userControls.ActMouseUp();
		}

		public void PutFingerDown()
		{
			isDragging = true;
			userControls.ActMouseDown(transform.position);
		}

		public void LiftFinger()
		{
			isDragging = false;
			userControls.ActMouseUp();
			userControls.EnableInteraction();
		}

		private void Update()
		{
			if (isDragging)
			{
				userControls.ActMouseDrag(transform.position);
			}
		}

		public void DisableHand()
		{
			GetComponent<FadeOutIntegrationDescription>().DestroyDescriptionBanner();
			gameObject.SetActive(false);
		}
	}
}
