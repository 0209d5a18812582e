/*
 * Drives a block through the same press, drag and release calls a pointer would use, taking every
 * position from this hand's transform. SetBlockActor must be called before TouchBlock, since
 * blockActor has no other source; DisableHand hides the hand and removes its banner.
 */
using Assets.MeldeBex.Games.SlingShotGame;
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration.SlingShotGame
{
    class HandActorSlingShotGameIntegration : MonoBehaviour
    {
        private BlockActorTT blockActor;
        private bool isTouching;

        void Start()
        {
            isTouching = false;
        }


        public void TouchBlock()
        {
            blockActor.ActMouseDown(transform.position); 
            isTouching = true;
        }


        void Update()
        {
            // Drags are sent every frame between TouchBlock and ReleaseTouch.
            if (isTouching)
            {
                blockActor.ActMouseDrag(transform.position);
            }
        }

        public void ReleaseTouch()
        {
            blockActor.ActMouseUp(transform.position);
            isTouching = false;
        }

        internal void SetBlockActor(BlockActorTT blockActor)
        {
            this.blockActor = blockActor;
        }

        public void DisableHand()
        {
            GetComponent<FadeOutIntegrationDescription>().DestroyDescriptionBanner();
            gameObject.SetActive(false);
        }
    }
}
