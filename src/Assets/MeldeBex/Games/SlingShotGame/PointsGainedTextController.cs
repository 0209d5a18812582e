/*
 * Drives a floating score label. Awake builds the "+N pts" and "-N pts" strings from the tweak
 * values and sets the draw order. FlashScoreText picks one of the strings and fires the animator
 * trigger. Update writes the stored color each frame, with its alpha taken from the transparency
 * field. A shadow copy keeps its black color and never takes the gained or lost color.
 */
using UnityEngine;

using Assets.MeldeBex.Utils;

namespace Assets.MeldeBex.Games.SlingShotGame {
    class PointsGainedTextController : MonoBehaviour {
        private string pointsGainedText, pointsLostText;
        private TextMesh textMesh;
        private TweakValuesHereSlingShotGame tweakValuesHereSlingShotGame;
        [HideInInspector]
        public float transparency;
        public bool isShadow;
        private Color32 color;
        private Animator animator;

        private readonly string FlashScoreString = "FlashScore";

        private void Awake() {
            tweakValuesHereSlingShotGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereSlingShotGame>();
            animator = GameObject.Find("PointsGainedText").GetComponent<Animator>();

            pointsLostText = "-" + tweakValuesHereSlingShotGame.pointLossPerMistrail.ToString() + " pts";
            pointsGainedText = "+" + tweakValuesHereSlingShotGame.pointsPerCorrectStrip.ToString() + " pts";

            textMesh = GetComponent<TextMesh>();

            SetLostText();

            MeshRenderer renderer = GetComponent<MeshRenderer>();

            if (isShadow) {
                // Sorting order 4 for the shadow and 5 for the main text keeps the shadow drawn
                // behind the text.
                renderer.sortingOrder = 4;
            } else {
                renderer.sortingOrder = 5;
            }


            if (isShadow) {
                color = new Color32(0, 0, 0, 0);
            }

        }

        void Update() {
            StopWatchClock.Stop();

            // The transparency is expected in the range 0 to 1. For example, 0.5 gives 127.5, and
            // the cast to byte truncates it to 127.
            color.a = (byte)(this.transparency * 255);
            textMesh.color = color;
        }

        internal void FlashScoreText(bool didCorrectly) {

            if (didCorrectly) {
                SetGainedText();
            } else {
                SetLostText();
            }

            animator.SetTrigger(FlashScoreString);
        }

        private void SetGainedText() {
            textMesh.text = pointsGainedText;
            if (!isShadow) {
                color = tweakValuesHereSlingShotGame.GainedTextColor;
            }
        }

        private void SetLostText() {
            textMesh.text = pointsLostText;
            if (!isShadow) {
                color = tweakValuesHereSlingShotGame.LostTextColor;
            }
        }
    }
}
