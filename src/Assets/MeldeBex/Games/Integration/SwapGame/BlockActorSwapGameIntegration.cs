/*
 * One tile of a swap puzzle that is dragged and dropped onto a grid cell. On release the drop
 * point is rounded to the nearest cell; inside the grid, the game logic sends that cell's tile to
 * this tile's old cell, both tiles tween to their cells and the puzzle is checked for completion.
 * A drop outside the grid tweens the tile back to its own cell. SetGameLogic, SetBlockCreator,
 * SetMeshRenderer and SetCorrectIndex must be called before use, as the block creator does.
 */
using UnityEngine;
using Utils;

namespace Assets.MeldeBex.Games.Integration.SwapGame
{
    class BlockActorSwapGameIntegration : MonoBehaviour
    {
        /// <summary>
        /// Cell the tile occupies now; correctIndexX and correctIndexY hold the cell where it
        /// belongs.
        /// </summary>
        IntVector2 index = new IntVector2();
        
        internal Vector3 worldPositionOnMouseDown;
        Vector3 deltaPositionOnMouseDown;



        /// <summary>
        /// Subtracted from the touched tile's position, putting it 2 units lower in z than the
        /// other tiles.
        /// </summary>
        Vector3 layOverOtherVector = new Vector3(0, 0, 2);

        Vector3 origin;
        Vector3 delta;

        bool movingToTargetPosition;
        float timeMovingStart;
        Vector3 positionBeforeTweening;
        Vector3 targetPosition;

        MeshRenderer meshRenderer;

        public int correctIndexX;
        public int correctIndexY;

        int closestIndexX;
        int closestIndexY;

        /// <summary>
        /// Stays false until the game logic enables touching for all tiles.
        /// </summary>
        bool isTouchingAllowed;
        GameLogicSwapGameIntegration gameLogic;

        bool isDragging;
        /// <summary>
        /// Marks the tile picked up by the player or the hand; it keeps the z shift during the
        /// tween and makes the landing play a sound.
        /// </summary>
        bool isTheTouchedBlock;

        BlockCreatorSwapGameIntegration blockCreator;



        void Start()
        {
            isTouchingAllowed = false;
            isDragging = false;
        }

        internal bool IsInCorrectIndex()
        {
            return correctIndexX == index.x && correctIndexY == index.y;
        }

        public void EnableIsDragging()
        {
            isTheTouchedBlock = true;
            isDragging = true;
            meshRenderer.sortingOrder = 2;
        }

        public void SetTouchingAllowed(bool isTouchingAllowed)
        {
            this.isTouchingAllowed = isTouchingAllowed;
        }

        void OnMouseDown()
        {
            if (isTouchingAllowed)
            {

                isTheTouchedBlock = true;
                // The grab offset keeps the tile where it is under the pointer instead of jumping
                // its centre there.
                deltaPositionOnMouseDown = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
                worldPositionOnMouseDown = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                meshRenderer.sortingOrder = 2;
                isDragging = true;
            }
        }


        void OnMouseDrag()
        {
            if (isDragging)
            {
                Vector3 newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - deltaPositionOnMouseDown - layOverOtherVector;
                SetPosition(newPos);
            }
        }

        void OnMouseUp()
        {
            if (isDragging)
            {
                SetTarget(transform.position);
                isDragging = false;
            }
        }

        internal void StopDragging()
        {
            SetTarget(transform.position);
            isDragging = false;
        }

        /// <summary>
        /// Returns whether the target lay inside the grid; a tile dropped on its own cell swaps
        /// with itself and settles there.
        /// </summary>
        internal bool SetTarget(Vector3 target)
        {
            bool isNewTargetInBounds = FindClosestGridPosition(target);
            if (isNewTargetInBounds)
            {
                SwapPosition();
                return true;
            }
            else
            {
                GoToPosition();
                return false;
            }
        }

        private bool FindClosestGridPosition(Vector3 target)
        {
            Vector3 temp;

            temp = target - origin;
            // Rounding picks the nearest cell: with origin.x -2 and delta.x 2, a drop at x 0.8
            // gives 2.8 / 2 = 1.4, column 1.
            closestIndexX = Mathf.RoundToInt(temp.x / delta.x);
            closestIndexY = Mathf.RoundToInt(temp.y / delta.y);
            return closestIndexX >= 0 && closestIndexX < blockCreator.blocksInX && closestIndexY >= 0 && closestIndexY < blockCreator.blocksInY;
        }

        private void SwapPosition()
        {
            // The target cell goes in as the old index and this tile's cell as the new one, so the
            // tile found at the target is sent here; this tile's own index is updated only
            // afterwards.
            bool wasInvadeSuccessfull = gameLogic.InvadeBlockPosition(this, closestIndexX, closestIndexY, index.x, index.y);
            if (wasInvadeSuccessfull)
            {
                index.x = closestIndexX;
                index.y = closestIndexY;
                GoToPosition();

                gameLogic.TestIfBlocksAreInRightPositions();

            }
        }

        internal void GoToPosition()
        {
            movingToTargetPosition = true;
            timeMovingStart = Time.time;

            // The tween starts from the current x and y at z -2; SetPosition shifts the touched
            // tile further.
            positionBeforeTweening = new Vector3(transform.position.x, transform.position.y, -2f);
            targetPosition = GetTargetPosition();
        }

        internal void SetTargetPosition(int newIndexX, int newIndexY)
        {
            index.x = newIndexX;
            index.y = newIndexY;
            GoToPosition();
            // Sorting order 1 draws a displaced tile above resting tiles (0) and below a dragged
            // one (2).
            meshRenderer.sortingOrder = 1;
        }

        internal void SetMeshRenderer(MeshRenderer meshRenderer)
        {
            this.meshRenderer = meshRenderer;
        }

        internal void SetCorrectIndex(int indexX, int indexY)
        {
            correctIndexX = indexX;
            correctIndexY = indexY;
            index.x = indexX;
            index.y = indexY;
        }

        void Update()
        {
            if (movingToTargetPosition)
            {
                // Normalised tween time: with the 0.1 second tween, 0.05 seconds in gives 0.5;
                // clamping stops overshoot on the last frame.
                float relativeTime = (Time.time - timeMovingStart) / gameLogic.GetTimeToTweenToTargetPosition();
                relativeTime = Mathf.Clamp(relativeTime, 0, 1);

                Vector3 currentPosition = Vector3.Lerp(positionBeforeTweening, targetPosition, relativeTime);
                SetPosition(currentPosition);


                if (relativeTime >= 1f)
                {
                    // On arrival the z shift is dropped and the tile returns to sorting order 0.
                    transform.position = new Vector3(transform.position.x, transform.position.y, 0);
                    movingToTargetPosition = false;
                    meshRenderer.sortingOrder = 0;

                    if (isTheTouchedBlock)
                    {
                        gameLogic.PlayBlockInPositionSound();
                    }
                    isTheTouchedBlock = false;
                }
            }
        }

        internal bool GetMovingToTargetPosition()
        {
            return movingToTargetPosition;
        }

        internal void SetGameLogic(GameLogicSwapGameIntegration gameLogic)
        {
           this.gameLogic = gameLogic;
        }

        internal void SetBlockCreator(BlockCreatorSwapGameIntegration blockCreator)
        {
            this.blockCreator = blockCreator;
            // Origin and spacing are copied here, so the creator must have computed them before
            // this call.
            origin = new Vector3(blockCreator.getOriginX(), blockCreator.getOriginY(), 0);
            delta = new Vector3(blockCreator.getDeltaX(), blockCreator.getDeltaY(), 0);
        }

        private Vector3 GetTargetPosition()
        {
            float translatedX = origin.x + delta.x * index.x;
            float translatedY = origin.y + delta.y * index.y;
            return new Vector3(translatedX, translatedY, 0);
        }

        /// <summary>
        /// Places the tile on a cell at once, without a tween.
        /// </summary>
        internal void SetPosition(int indexX, int indexY)
        {
            index.x = indexX;
            index.y = indexY;
            SetPosition(GetTargetPosition());
        }

        internal void SetPosition(Vector3 v)
        {
            transform.position = v - (isTheTouchedBlock? layOverOtherVector : Vector3.zero);
        }

        internal int GetCorrectIndex(bool isXnotY)
        {
            if (isXnotY)
            {
                return correctIndexX;
            }
            return correctIndexY;
        }
    }
}
