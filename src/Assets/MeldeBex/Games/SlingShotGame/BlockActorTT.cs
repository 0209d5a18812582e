/*
 * Runs one draggable image strip. Unity mouse callbacks feed the Act* methods, which record the
 * grab offset and make the strip follow the pointer. On release, SetTarget asks GameLogicTT
 * whether the strip may go to the top row. Every move (a drop, a scramble through
 * SetTargetPosition or a reset) goes through GoToPosition, which only stores a start, a target and
 * a time; Update then tweens the strip and rescales it by height. On arrival it turns touch back
 * on, shows the holders and reports to GameLogicTT. Touch is off from Awake until the first tween
 * ends, and SetGameLogic, SetCorrectIndex, SetBlockCreator and SetMeshRenderer must all be called
 * before any move.
 */
using UnityEngine;
using Assets.MeldeBex.Utils;

namespace Assets.MeldeBex.Games.SlingShotGame
{
	class BlockActorTT : MonoBehaviour
	{
		private int index;
		/// <summary>
		/// Subtracted while dragging and tweening, so a moving strip sits 2 units lower in z than
		/// the others; Update puts z back to 0 on arrival.
		/// </summary>
		private  Vector3 layOverOtherVector	= new Vector3(0,0,2);
		private Vector3 deltaPositionOnMouseDown;
		private Vector3 origin;
		private Vector3 delta;
		private bool movingToTargetPosition;
		private float timeMovingStart;
		private Vector3 positionBeforeTweening;
		private Vector3 targetPosition;
		 private MeshRenderer meshRenderer;
		private int correctIndex;
		private int closestIndexY;
		private int closestIndexX;
		internal Vector3 worldPositionOnMouseDown;
		private bool isTouchingAllowed;
		private GameLogicTT gameLogic;
		private PositionsY positionY;
		private BlockCreatorTT blockCreator;
		/// <summary>
		/// Set only by ResetPosition and never cleared, so after a reset all touch stays blocked
		/// and SetPosition uses the full strip size.
		/// </summary>
		private bool resettingPosition;

		void Awake () {
			resettingPosition = false;
			isTouchingAllowed = false;
		}
		internal void ActMouseDown (Vector3 touchWorldPosition) {
			// Keeping the offset between the grab point and the strip's centre lets the drag move
			// the strip without snapping its centre to the pointer; sorting order 2 draws it above
			// the others.
			deltaPositionOnMouseDown = ((touchWorldPosition) - transform.position);
			worldPositionOnMouseDown = touchWorldPosition;
			meshRenderer.sortingOrder = 2;
		}
		
		void OnMouseDown () {
			if(isTouchingAllowed && !resettingPosition) {
				ActMouseDown(Camera.main.ScreenToWorldPoint(Input.mousePosition ));
			}
		}

		internal void ActMouseDrag (Vector3 touchWorldPosition) {
			Vector3 newPos = touchWorldPosition - deltaPositionOnMouseDown - layOverOtherVector;
			transform.position = newPos;
		}
		
		void OnMouseDrag () {
			if(isTouchingAllowed && !resettingPosition) {
				ActMouseDrag(Camera.main.ScreenToWorldPoint(Input.mousePosition ));
			}
		}

		internal void ActMouseUp (Vector3 touchWorldPosition) {
			// The drop is judged from where the pointer landed, against where it grabbed the strip.
			SetTarget(touchWorldPosition);
		}
		
		void OnMouseUp () {
			if(isTouchingAllowed && !resettingPosition) {
				ActMouseUp(Camera.main.ScreenToWorldPoint(Input.mousePosition ));
			}
		}
		
		/// <summary>
		/// Sends the strip to its own slot on the MIDDLE row, which GetTargetPosition maps to y =
		/// 0; when that tween ends, BlockIsAtPosition sees MIDDLE and opens the debrief.
		/// </summary>
		internal void ResetPosition () {
			resettingPosition = true;
			if(blockCreator.tweakValuesHereSlingShotGame != null) {
				MeasureGameAndBrandDuration.StopGameDuration();
			}
			isTouchingAllowed = false;
			index = correctIndex;
			positionY = PositionsY.MIDDLE;
			GoToPosition();
		}
		
		internal void SetTarget (Vector3 target) {
			bool hasCorrectYValue = true;
			float yDifference = target.y - worldPositionOnMouseDown.y;
			// The pointer must rise at least half the collider's size.y since the grab. For
			// example, with size.y 1, a release 0.4 higher goes straight back to the current slot
			// without asking GameLogicTT, so it costs no points.
			if(yDifference < GetComponent<BoxCollider2D>().size.y / 2) {
				hasCorrectYValue = false;
			}
			if(hasCorrectYValue) {
				// IsCorrectIndex also counts the try, changes the score and moves the highlight.
				// On the last strip outside integration it resets every block and returns false,
				// so the GoToPosition below keeps the MIDDLE target that the reset just set.
				hasCorrectYValue = gameLogic.IsCorrectIndex(correctIndex);
			}
			if(hasCorrectYValue){
				// With the collider off, the strip gets no more mouse events, so a strip placed on
				// the top row can't be picked up again.
				GetComponent<BoxCollider2D>().enabled = false;
				SwapPosition();
			}
			else {
				GoToPosition();	
			}
		}
		
		internal bool IsInCorrectIndex () {
			return correctIndex == index;
		}
		
		void SwapPosition () {
			positionY = PositionsY.TOP;
			index = correctIndex;
			GoToPosition();
		}
		
		internal void GoToPosition () {
			movingToTargetPosition = true;
			isTouchingAllowed = false;
			// Only the tween's start state is stored here; Update does the moving, and a second
			// call mid-tween restarts from wherever the strip is.
			timeMovingStart = Time.time;
			positionBeforeTweening = transform.position;
			targetPosition = blockCreator.GetTargetPosition(index, positionY);
		}

		internal int GetCorrectIndex () {
			return correctIndex;
		}
		
		internal void SetTargetPosition (int newIndexX, PositionsY positionY) {
			isTouchingAllowed = false;
			this.index = newIndexX;
			this.positionY = positionY;
			GoToPosition();
			meshRenderer.sortingOrder = 1;
		}
		
		internal void SetMeshRenderer (MeshRenderer meshRenderer) {
			this.meshRenderer = meshRenderer;
		}

		void Update () {
			StopWatchClock.Stop("TrickyToss");
			if(movingToTargetPosition) {
				// factor runs from 0 to 1 over the tween time; for example, 0.05 s into a 0.1 s
				// tween gives 0.5, halfway. The clamp holds it at 1 for late frames.
				float factor = (Time.time - timeMovingStart) / gameLogic.GetTimeToTweenToTargetPosition();
				factor = Mathf.Clamp(factor, 0, 1);
				Vector3 newPosition = Vector3.Lerp(positionBeforeTweening, targetPosition, factor) - layOverOtherVector;
				SetPosition(newPosition);
				if(factor >= 1) {
					// On arrival z returns to 0, touch is allowed again and GameLogicTT learns
					// which row was reached; its first such call starts the game.
					transform.position = new Vector3(transform.position.x, transform.position.y, 0);
					blockCreator.ShowHolders();
					isTouchingAllowed = true;
					movingToTargetPosition = false;
					meshRenderer.sortingOrder = 0;
					gameLogic.BlockIsAtPosition(positionY);
				}
			}
		}
		
		internal bool GetMovingToTargetPosition () {
			return movingToTargetPosition;
		}
		
		internal void SetGameLogic (GameLogicTT gameLogic) {
			this.gameLogic = gameLogic;
		}
		
		internal void SetCorrectIndex (int index) {
			correctIndex = index;
			this.index = index;
		}
		
		internal void SetBlockCreator (BlockCreatorTT blockCreator) {
			this.blockCreator = blockCreator;
			origin = new Vector3(blockCreator.getOriginX(),0,0);
			delta = new Vector3(blockCreator.getDeltaX(),0,0);
		}

		void SetPosition (Vector3 newPosition) {
			transform.position = newPosition;
			float newScaleFactor,newScaleX,newScaleY;
			if(blockCreator.isIntegration) {
				float topRowYPosition = gameLogic.getTopRowPosition();
				float bottomRowYPosition = gameLogic.getBottomRowPosition();
                float originalScaleX = blockCreator.GetOriginalScaleX() / blockCreator.blocksInX;
                float originalScaleY = blockCreator.GetOriginalScaleY();
				float scalingFactorOfBlocks = blockCreator.GetScalingFactorOfBlocks();
				
				// newScaleFactor is 0 on the bottom row and 1 on the top, and Mathf.Lerp clamps
				// it. A strip 1.0 wide with scalingFactorOfBlocks 0.95 is 0.95 wide at the bottom,
				// 0.975 halfway and 1.0 at the top.
				newScaleFactor = (newPosition.y - bottomRowYPosition) / (topRowYPosition - bottomRowYPosition);
				newScaleX = Mathf.Lerp(blockCreator.integrationTopRowScale.x,originalScaleX*scalingFactorOfBlocks,(1-newScaleFactor));
				newScaleY = Mathf.Lerp(blockCreator.integrationTopRowScale.y,originalScaleY*scalingFactorOfBlocks,(1-newScaleFactor));
				
				
			}
			else {
				float topRowYPosition = gameLogic.getTopRowPosition();
				float bottomRowYPosition = gameLogic.getBottomRowPosition();
                float originalScaleX = blockCreator.GetOriginalScaleX() / blockCreator.blocksInX;
                float originalScaleY = blockCreator.GetOriginalScaleY();
				float scalingFactorOfBlocks = blockCreator.GetScalingFactorOfBlocks();
				
				newScaleFactor = (newPosition.y - bottomRowYPosition) / (topRowYPosition - bottomRowYPosition);
				newScaleX = Mathf.Lerp(originalScaleX,originalScaleX*scalingFactorOfBlocks,(1-newScaleFactor));
				newScaleY = Mathf.Lerp(originalScaleY,originalScaleY*scalingFactorOfBlocks,(1-newScaleFactor));
			}
			
			if(!resettingPosition) {
				transform.localScale = new Vector3(newScaleX,newScaleY,1);
			}
			else {
				// While resetting, the strip keeps its full unscaled slot size at any height.
				transform.localScale = new Vector3(blockCreator.GetOriginalScaleX() / blockCreator.blocksInX,blockCreator.GetOriginalScaleY(),1);
			}
		}
		
		internal void SetPositionAtIndex (int index) {
			this.index = index;
			SetPosition(blockCreator.GetTargetPosition(index, positionY));
		}
	}
}
