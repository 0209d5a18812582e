/*
 * Guide hand that demonstrates one move: Start triggers its animation, AttachBlockToHand picks up
 * whatever tile sits in cell (0, 1), Update carries it with the hand, and ReleaseBlockFromHand
 * turns on touching for all tiles and drops the tile, which snaps and swaps like a player's drop.
 */
using Assets.MeldeBex.Games.SwapGame;
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration.SwapGame
{
    class HandActor : MonoBehaviour
    {
        Vector3 towardsScreenVector = new Vector3(0, 0, -3);

        public GameLogicSwapGameIntegration gameLogic;

        Vector3 deltaPosition;

        bool isDragging;

        BlockActorSwapGameIntegration block;
        public Animator ac;

        void Start()
        {
            ac.SetTrigger("StartAnimation");
            isDragging = false;
        }

        public void AttachBlockToHand()
        {
            block = gameLogic.GetBlockAtPosition(0, 1);
            // The offset keeps the tile where it was relative to the hand and 3 units lower in z.
            deltaPosition = block.transform.position - transform.position + towardsScreenVector;

            block.EnableIsDragging();

            isDragging = true;
        }

        void Update()
        {
            if (isDragging)
            {
                
                block.transform.position = transform.position + deltaPosition;
            }
        }

        public void ReleaseBlockFromHand()
        {
            isDragging = false;
            gameLogic.SetTouchingAllowed(true);
            block.StopDragging();
        }

        public void DisableHand()
        {
            GetComponent<FadeOutIntegrationDescription>().DestroyDescriptionBanner();
            gameObject.SetActive(false);
        }
    }
}
