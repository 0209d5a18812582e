/*
 * Scrolls the texture of each roll vertically and lets a click freeze or restart one roll. Update
 * advances a per-roll phase that wraps every timeToRotateFullCircle seconds, splits it into
 * numberOfSlowDowns segments, eases each segment through curve and writes the result as the roll's
 * texture y offset. ToggleRotation is reached from SliceActorIntegration clicks; it flips one
 * roll's rotating flag and then shows the "Perfekt!" text only when every roll is stopped with its
 * offset near 0 or near 1. Start must run before Update, since it sizes the per-roll arrays from
 * rollMeshRenderers.
 */
using System;
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration.OneHandedBandit
{
    class RollRotater : AbstractIntegrationStartListener
    {
        public AnimationCurve curve;

        [Range(1, 4)]
        public int numberOfSlowDowns = 1;
        public GameObject hand;

        public MeshRenderer[] rollMeshRenderers;

        Material[] rollMaterials;
        /// <summary>
        /// Phase of each roll in whole turns; Update subtracts 1 once it reaches 1.
        /// </summary>
        float[] amountOfTimeSinceStartedWheelRotation;
        /// <summary>
        /// Current texture y offset of each roll, read by ToggleRotation to judge a stopped roll.
        /// </summary>
        float[] coordinatesOfWheels;
        bool[] isWheelRotating;

        float timeToRotateFullCircle;

        const float THRESHOLD = 0.05f;

        internal void ToggleRotation(MeshRenderer mr)
        {
            // The guide hand and its banner are removed on the first click made while time runs;
            // during a pause, when IntegrationController sets the time scale to 0, clicks leave
            // the hand in place.
            if (Time.timeScale > 0.5f && hand != null)
            {
                hand.GetComponent<FadeOutIntegrationDescription>().DestroyDescriptionBanner();
                Destroy(hand);
                hand = null;
            }

            // A renderer not found in rollMeshRenderers leaves index at 0, so the first roll is
            // toggled.
            int index = 0;
            for (int i = 0; i < rollMeshRenderers.Length; i++)
            {
                if (rollMeshRenderers[i] == mr)
                {
                    index = i;
                }
            }

            isWheelRotating[index] = !isWheelRotating[index];

            bool isPerfect = true;
            for (int i = 0; i < isWheelRotating.Length; i++)
            {
                if( !isWheelRotating[i] )
                {
                    // A stopped roll counts only if its offset is at most THRESHOLD or at least
                    // 0.95, e.g. 0.03 and 0.97 pass while 0.3 fails.
                    if (coordinatesOfWheels[i] < 0.5f ? coordinatesOfWheels[i] > THRESHOLD : coordinatesOfWheels[i] < 0.95f)
                    {
                        isPerfect = false;
                    }
                }
                else
                {
                    // Any roll still rotating rules out the perfect state.
                    isPerfect = false;
                }
            }

            if (isPerfect)
            {
                GameObject.Find("Perfekt!").GetComponent<PerfectTextActor>().ShowText();
            }
            else
            {
                GameObject.Find("Perfekt!").GetComponent<PerfectTextActor>().HideText();
            }
        }

        void Start()
        {
            var gameValues = Assets.MeldeBex.Application.ApplicationHandler.GetJalvariaApplication().gameValues;

            // One full turn of the phase takes 1.4 seconds.
            timeToRotateFullCircle = 1.4f;

            amountOfTimeSinceStartedWheelRotation = new float[rollMeshRenderers.Length];
            coordinatesOfWheels = new float[rollMeshRenderers.Length];
            isWheelRotating = new bool[rollMeshRenderers.Length];

            rollMaterials = new Material[rollMeshRenderers.Length];

            for (int i = 0; i < amountOfTimeSinceStartedWheelRotation.Length; i++)
            {
                // Rolls start out of step, half a turn apart and shifted back by 0.2, e.g. phases
                // -0.2, 0.5 and 1.2 for three rolls.
                amountOfTimeSinceStartedWheelRotation[i] = i * timeToRotateFullCircle / 2f- 0.2f;
                coordinatesOfWheels[i] = 0f;
                isWheelRotating[i] = true;
                // Unity's renderer.material gives this renderer its own material instance, so
                // later offset changes affect only this roll.
                rollMaterials[i] = rollMeshRenderers[i].material;

                rollMeshRenderers[i].GetComponent<SliceActorIntegration>();
            }
        }

        void Update()
        {

            for (int i = 0; i < coordinatesOfWheels.Length; i++)
            {
                if (isWheelRotating[i])
                {
                    // Dividing by the turn time makes the phase grow by 1 per full turn, e.g.
                    // about 0.012 per frame at 60 frames per second.
                    amountOfTimeSinceStartedWheelRotation[i] += Time.deltaTime / timeToRotateFullCircle;
                    if (amountOfTimeSinceStartedWheelRotation[i] >= 1f)
                    {
                        amountOfTimeSinceStartedWheelRotation[i] -= 1;
                    }

                    // The phase is split into numberOfSlowDowns equal segments: with 2 slowdowns a
                    // phase of 0.6 gives segment 1 and a fraction of 0.2.
                    int slowDownBlockNumber = (int)Mathf.Floor(amountOfTimeSinceStartedWheelRotation[i] * numberOfSlowDowns);
                    float quarterStateBetweenSlowdowns = global::Utils.MathUtils.Fraction(amountOfTimeSinceStartedWheelRotation[i] * numberOfSlowDowns);
                    float quarterStateBetweenSlowdownsEaseFunction;

                    // The first half of a segment is eased through curve and the second half
                    // through the mirrored curve, so the easing is symmetric about the segment
                    // middle.
                    if (quarterStateBetweenSlowdowns < 0.5f)
                    {
                        quarterStateBetweenSlowdownsEaseFunction = curve.Evaluate(quarterStateBetweenSlowdowns * 2.0f) / 2.0f;
                    }
                    else
                    {
                        quarterStateBetweenSlowdownsEaseFunction = 1.0f - curve.Evaluate((1.0f - quarterStateBetweenSlowdowns) * 2.0f) / 2.0f;
                    }


                    // Each segment covers 1/numberOfSlowDowns of the texture: in the example
                    // above, with a curve that returns its input, the eased fraction is 0.2 and
                    // the offset 0.5 + 0.1 = 0.6.
                    coordinatesOfWheels[i] = 1.0f / numberOfSlowDowns * slowDownBlockNumber + quarterStateBetweenSlowdownsEaseFunction / numberOfSlowDowns;
                    // Only the y offset changes; x is kept.
                    rollMaterials[i].mainTextureOffset = new Vector2(rollMaterials[i].mainTextureOffset.x, coordinatesOfWheels[i]);
                }
            }
        }

        public override void StartIntegration()
        {
            
        }
    }
}
