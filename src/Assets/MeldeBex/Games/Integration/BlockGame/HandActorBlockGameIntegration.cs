/*
 * Drives the block-game integration hand. It moves its parent to each of two stored block
 * positions in turn and restarts its animation there. TouchBlock sends the hexagon detector a
 * single touch at the hand's position. After the last position, the description banner fades, real
 * touching is allowed and the hand's parent is destroyed.
 */
using UnityEngine;
using Assets.MeldeBex.Games.BlockGame;

namespace Assets.MeldeBex.Games.Integration.BlockGame
{
	public class HandActorBlockGameIntegration : MonoBehaviour
	{
		public Animator animator;

		private Vector2[] blockPositions = new Vector2[2];

		private int currentIndex;

		public HexagonTouchDetector hexagonTouchDetector;

		private Vector3[] touch = new Vector3[1];

		private void Start()
		{
			// The animation stays paused until StartAnimation places the hand at the first
			// position.
			animator.speed = 0f;
		}

		public void TouchBlock()
		{
			touch[0] = new Vector3(transform.position.x, transform.position.y, -10f);
			hexagonTouchDetector.ActTouch(touch, 1);
		}

		public void SetAnimationFinished()
		{
			currentIndex++;
			if (currentIndex < blockPositions.Length)
			{
				SetParentPosition(currentIndex);
				animator.SetTrigger("ResetAnimation");
				return;
			}
			GetComponent<FadeOutIntegrationDescription>().DestroyDescriptionBanner();
			hexagonTouchDetector.SetTouchingAllowed();
			Destroy(transform.parent.gameObject);
		}

		internal void SetBlockPosition(Vector2 position, int index)
		{
			blockPositions[index] = position;
		}

		internal void StartAnimation()
		{
			currentIndex = 0;
			SetParentPosition(currentIndex);
			animator.speed = 1f;
		}

		private void SetParentPosition(int index)
		{
			transform.parent.position = blockPositions[index];
		}
	}
}
