/*
 * Drives this object's Animator with show and hide triggers, clearing the opposite trigger each
 * time so an unconsumed earlier request cannot fire after the latest one.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration
{
    class PerfectTextActor : MonoBehaviour
    {
        Animator animator;

        readonly string HIDE_TEXT = "HideText";
        readonly string SHOW_TEXT = "ShowText";

        void Awake()
        {
            // Looked up on the same GameObject, whose Animator must define both triggers.
            animator = GetComponent<Animator>();
        }

        public void ShowText()
        {
            animator.SetTrigger(SHOW_TEXT);
            animator.ResetTrigger(HIDE_TEXT);
        }

        public void HideText()
        {
            animator.SetTrigger(HIDE_TEXT);
            animator.ResetTrigger(SHOW_TEXT);
        }
    }
}
