/*
 * Lets a guide hand act as a pointer on the steam wiper: StartWiping sends a press at the hand's
 * position, Update sends a drag each frame while wiping, and StopWiping sends the release.
 * FinishHandAnimation removes the hand together with its description banner.
 */
using Assets.MeldeBex.Games.RubberGame;
using System;
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration.RubberGame
{
    class HandActorRubberGame : MonoBehaviour
    {

        public SteamWiper steamWiper;

        private Boolean isWiping;
        void Start()
        {
            isWiping = false;
        }

        private Vector3 GetPosition()
        {
            return this.transform.position;
        }


        // Update is called once per frame
        void Update()
        {
            if (isWiping)
            {
                steamWiper.ActMouseDrag(GetPosition());
            }
        }


        public void StartWiping()
        {
            isWiping = true;
            steamWiper.ActMouseUpOrDown(GetPosition(), true);
        }

        public void StopWiping()
        {
            isWiping = false;
            steamWiper.ActMouseUpOrDown(GetPosition(), false);
            // Touch input on the wiper is enabled only after the hand's release has been sent.
            steamWiper.EnableTouching();
        }

        public void FinishHandAnimation()
        {
            GetComponent<FadeOutIntegrationDescription>().DestroyDescriptionBanner();
            Destroy(gameObject);

        }
    }
}
