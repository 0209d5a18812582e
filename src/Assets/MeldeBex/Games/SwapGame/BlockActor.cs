/*
 * Moves one tile of a swap puzzle on a grid. While the tile is dragged, any tiles connected to it
 * keep their grid offset from it. On release, SetTarget rounds the position to the nearest cell
 * and checks that this tile and every connected tile land inside the grid. The game logic is then
 * asked to accept each swap; if any tile would fall outside the grid, the whole group tweens back
 * instead. Update tweens a tile to its cell and then has the logic retest all positions.
 * SetBlockCreator must run before any move, because origin and delta come from it.
 */
using System.Collections.Generic;

using UnityEngine;

using Utils;

namespace Assets.MeldeBex.Games.SwapGame {
    class BlockActor : MonoBehaviour {
        private GameLogic gameLogic;
        /// <summary>
        /// delta is the world size of one grid cell and origin the world position of cell (0,0).
        /// Both are set in SetBlockCreator.
        /// </summary>
        private Vector3 deltaPositionOnMouseDown, origin, delta;
        private bool movingToTargetPosition;
        private float timeMovingStart;
        private Vector3 positionBeforeTweening, targetPosition;
        private MeshRenderer meshRenderer;
        /// <summary>
        /// Set only by SetConnectedBlocks and never cleared here. A connected tile drags and drops
        /// its whole group with it.
        /// </summary>
        private bool isConnected;

        private int closestIndexX;

        private int closestIndexY;

        internal Vector3 worldPositionOnMouseDown;

        private bool isTouchingAllowed, isTheTouchedBlock;
        private BlockCreator blockCreator;

        /// <summary>
        /// index is the current cell and correctIndex is the solved cell. SetCorrectIndex sets both
        /// to the same value.
        /// </summary>
        private IntVector2 index = new IntVector2();
        private IntVector2 correctIndex = new IntVector2();

        private List<BlockActor> connectedBlocks = new List<BlockActor>();

        private Vector3 layOverOtherVector = new Vector3(0, 0, 2f);

        internal bool GetIsConnected() {
            return isConnected;
        }

        internal void SetTouchingAllowed(bool isTouchingAllowed) {
            this.isTouchingAllowed = isTouchingAllowed;
        }

        #region Unity3d Methods

        void Awake() {
            isConnected = false;
            isTouchingAllowed = true;
        }

        void OnMouseDown() {
            if (isTouchingAllowed) {
                isTheTouchedBlock = true;

                // Keeps the offset between the finger and the tile, so the tile does not jump when
                // a drag starts.
                deltaPositionOnMouseDown = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
                worldPositionOnMouseDown = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                meshRenderer.sortingOrder = 2;

                if (isConnected) {
                    foreach (BlockActor connectedBlock in connectedBlocks) {
                        // Connected tiles share the raised sorting order and are marked as
                        // touched, so SetPosition offsets them too.
                        connectedBlock.GetComponent<MeshRenderer>().sortingOrder = meshRenderer.sortingOrder;
                        connectedBlock.SetIsTheTouchedBlock();
                    }
                }
            }
        }

        private void SetIsTheTouchedBlock() {
            this.isTheTouchedBlock = true;
        }

        void OnMouseDrag() {
            if (isTouchingAllowed) {
                // The offset is subtracted here and again in SetPosition, because this tile is
                // marked as touched. A dragged tile therefore moves 4 units along negative z in
                // total.
                Vector3 moveToThisCoordinates = Camera.main.ScreenToWorldPoint(Input.mousePosition) - deltaPositionOnMouseDown - layOverOtherVector;
                SetPosition(moveToThisCoordinates);

                if (isConnected) {
                    foreach (BlockActor connectedBlock in connectedBlocks) {
                        // A connected tile is placed by its index difference times the cell size.
                        // For example, one column to the right with a delta.x of 1.5 puts it 1.5
                        // units right of this tile.
                        float newX = moveToThisCoordinates.x + (connectedBlock.index.x - this.index.x) * delta.x;
                        float newY = moveToThisCoordinates.y + (connectedBlock.index.y - this.index.y) * delta.y;

                        connectedBlock.SetPosition(new Vector3(newX, newY, moveToThisCoordinates.z));
                    }
                }
            }
        }

        internal void ResetPosition() {
            isTouchingAllowed = false;
            index.x = correctIndex.x;
            index.y = correctIndex.y;
            GoToPosition();
        }

        void OnMouseUp() {
            if (isTouchingAllowed) {
                SetTarget(transform.position);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Every tile in the group is checked before any swap, so a group that would stick out of
        /// the grid does not move at all. The result is true when the whole group is in bounds,
        /// even if the game logic then refuses a swap.
        /// </summary>
        internal bool SetTarget(Vector3 target) {
            bool canBePut = FindClosestGridPosition(target);

            foreach (BlockActor connectedBlock in connectedBlocks) {
                float newX = target.x + (connectedBlock.index.x - this.index.x) * delta.x;
                float newY = target.y + (connectedBlock.index.y - this.index.y) * delta.y;

                Vector3 newPosition = new Vector3(newX, newY, 0);

                if (!connectedBlock.FindClosestGridPosition(newPosition)) {
                    canBePut = false;
                }
            }

            if (canBePut) {
                SwapPosition();
                foreach (BlockActor connectedBlock in connectedBlocks) {
                    connectedBlock.SwapPosition();
                }
                return true;
            } else {
                GoToPosition();

                foreach (BlockActor connectedBlock in connectedBlocks) {
                    connectedBlock.GoToPosition();
                }
                return false;
            }
        }

        internal bool IsInCorrectIndex() {
            return correctIndex.x == index.x && correctIndex.y == index.y;
        }

        private bool FindClosestGridPosition(Vector3 target) {
            Vector3 normalizedTarget = target - origin;

            // Rounds to the nearest cell. For example, an origin x of 0, a delta.x of 2 and a
            // target x of 4.9 give 2.45, which rounds to column 2.
            closestIndexX = Mathf.RoundToInt(normalizedTarget.x / delta.x);
            closestIndexY = Mathf.RoundToInt(normalizedTarget.y / delta.y);

            return !(closestIndexX < 0 ||
                closestIndexX >= this.blockCreator.blocksInX ||
                closestIndexY < 0 ||
                closestIndexY >= this.blockCreator.blocksInY);
        }

        private void SwapPosition() {
            // The index and the tween change only when the game logic accepts the move.
            bool isSwapAccepted = gameLogic.InvadeBlockPosition(this, this.closestIndexX, this.closestIndexY, this.index.x, this.index.y);
            if (isSwapAccepted) {
                this.index.x = this.closestIndexX;
                this.index.y = this.closestIndexY;
                GoToPosition();
            }
        }

        internal void GoToPosition() {
            movingToTargetPosition = true;
            timeMovingStart = Time.time;
            // The tween starts at z -2 and ends at the cell's z of 0.
            positionBeforeTweening = new Vector3(this.transform.position.x, this.transform.position.y, -2);

            targetPosition = GetTargetPosition();
        }

        #endregion

        #region Public Methods

        internal void SetTargetPosition(int newIndexX, int newIndexY) {
            this.index.x = newIndexX;
            this.index.y = newIndexY;

            GoToPosition();

            meshRenderer.sortingOrder = 1;
        }

        internal void SetMeshRenderer(MeshRenderer meshRenderer) {
            this.meshRenderer = meshRenderer;
        }

        void Update() {
            if (movingToTargetPosition) {
                // Progress is the elapsed time divided by the tween time, clamped to 0..1. With a
                // tween time of 0.5 s, 0.25 s in gives 0.5, which is halfway to the cell.
                float fractionOfTimeToTween = (Time.time - timeMovingStart) / gameLogic.GetTimeToTweenToTargetPosition();
                fractionOfTimeToTween = Mathf.Clamp(fractionOfTimeToTween, 0, 1);

                Vector3 move = Vector3.Lerp(positionBeforeTweening, targetPosition, fractionOfTimeToTween);

                SetPosition(move);

                // On arrival, the tile is snapped to z 0, its sorting order is reset and the game
                // logic rechecks all tiles. Only tiles marked as touched play the placement sound.
                if (fractionOfTimeToTween >= 1) {
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
                    movingToTargetPosition = false;
                    meshRenderer.sortingOrder = 0;
                    gameLogic.TestCorrectPositions();
                    if (isTheTouchedBlock) {
                        gameLogic.PlayBlockInPositionSound();
                    }
                    isTheTouchedBlock = false;
                }
            }
        }

        internal bool GetMovingToTargetPosition() {
            return movingToTargetPosition;
        }

        internal void SetGameLogic(GameLogic gameLogic) {
            this.gameLogic = gameLogic;
        }

        internal void SetCorrectIndex(int indexX, int indexY) {
            this.correctIndex.x = indexX;
            this.correctIndex.y = indexY;
            this.index.x = indexX;
            this.index.y = indexY;
        }

        internal IntVector2 GetCurrentIndex() {
            return index;
        }

        internal void SetBlockCreator(BlockCreator blockCreator) {
            this.blockCreator = blockCreator;
            // Vector3 is a value type, so later changes to the creator's grid are not seen by this
            // tile.
            this.origin = new Vector3(blockCreator.getOriginX(), blockCreator.getOriginY(), 0);
            this.delta = new Vector3(blockCreator.getDeltaX(), blockCreator.getDeltaY(), 0);
        }

        internal void SetConnectedBlocks(BlockActor connectedActor) {
            this.isConnected = true;
            // Connected tiles are tinted blue. Reading material gives this renderer its own
            // material instance.
            meshRenderer.material.SetColor("_Color", Color.blue);
            connectedBlocks.Add(connectedActor);
        }

        #endregion
        private Vector3 GetTargetPosition() {
            float x = this.origin.x + this.delta.x * this.index.x;
            float y = this.origin.y + this.delta.y * this.index.y;
            return new Vector3(x, y, 0);
        }

        internal IntVector2 GetCorrectIndex() {
            return correctIndex;
        }

        internal void SetPosition(Vector3 v) {
            // Touched tiles are shifted by layOverOtherVector on z, which sets them apart from
            // resting tiles.
            transform.position = v - (isTheTouchedBlock ? layOverOtherVector : Vector3.zero);
        }

        internal void SetPosition(int indexX, int indexY) {
            index.x = indexX;
            index.y = indexY;
            SetPosition(GetTargetPosition());
        }
    }
}
