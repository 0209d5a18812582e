/*
 * Shows a 3, 2, 1, LOS countdown on a white text with a black shadow child. Each GoToNextText call
 * advances one entry. The call after the last entry tells the game schedule to start play and
 * hides this object.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Timers
{
    internal class CounterTextController : MonoBehaviour
    {
        private int numberOfText;
        private Animator animator;
        private readonly string[] texts = new string[] { "3", "2", "1", "LOS" };
        private AnimatorClipInfo[] numberAnimation;
        private TextMesh whiteText;
        private TextMesh blackText;
        public GameSchedulePrototype gameSchedule;

        void Awake()
        {
            animator = GetComponent<Animator>();
            // -1 so the first call shows entry 0, the "3" Awake already put up.
            numberOfText = -1;
            whiteText = GetComponent<TextMesh>();
            blackText = transform.GetChild(0).GetComponent<TextMesh>();
            whiteText.text = texts[0];
            blackText.text = texts[0];
            var meshRenderer = GetComponent<MeshRenderer>();
            meshRenderer.sortingOrder = 5;
            // The black shadow child is drawn below it.
            meshRenderer = transform.GetChild(0).GetComponent<MeshRenderer>();
            meshRenderer.sortingOrder = 4;
        }

        internal void ResetAnimation()
        {
            animator.SetTrigger("ReadyToStart");
        }

        /// <summary>
        /// With four texts, calls one to four show "3" through "LOS", and the fifth reaches index
        /// 4, starts the game and deactivates the counter.
        /// </summary>
        public void GoToNextText()
        {
            numberOfText++;
            if (numberOfText == texts.Length)
            {
                gameSchedule.GoToGame();
                gameObject.SetActive(false);
            }
            else
            {
                whiteText.text = texts[numberOfText];
                blackText.text = texts[numberOfText];
            }
        }
    }
}
