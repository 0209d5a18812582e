/*
 * Holds one hexagon's role and appearance. HexagonCreator injects the materials, and
 * SetAsRightChoice marks path cells. PlayerChoseThis disables the collider on a touch and reports
 * whether the cell was on the path. Path cells turn green and stay disabled, so they count once.
 * Other cells turn yellow while a boost is active or a random red otherwise, and start the crack
 * animation. FadeOutFinished clears the animation flag, re-enables the collider and restores the
 * normal material, so a wrongly chosen cell can be touched again.
 */
using Assets.MeldeBex.Games.Integration.BlockGame;
using UnityEngine;
using Utils;

namespace Assets.MeldeBex.Games.BlockGame {
    class HexagonActor : MonoBehaviour {
        protected Collider2D hexagonCollider;
        private Material[] mistakeMaterials;
        private Material correctMaterial;
        private Material normalMaterial;
        private Material[] boostMaterials;
        private bool isRightChoice;
        private Animator animator;

        internal void setMistakeMaterials(Material[] material) {
            mistakeMaterials = material;
        }

        internal void setGreenMaterial(Material material) {
            correctMaterial = material;
        }

        internal void setNormalMaterial(Material material) {
            normalMaterial = material;
        }

        internal void setBoostMaterials(Material[] material) {
            boostMaterials = material;
        }

        private void Awake() {
            hexagonCollider = GetComponent<Collider2D>();
            animator = GetComponent<Animator>();
        }

        internal void SetAsRightChoice() {
            isRightChoice = true;
            ChangeToGreenColor();
        }

        internal void ChangeToGreenColor() {
            // GetComponentInChildren also checks this object, so the first MeshRenderer found on
            // the hexagon or below it gets the material.
            GetComponentInChildren<MeshRenderer>().material = correctMaterial;
        }

        internal void ChangeToRedColor() {
            GetComponentInChildren<MeshRenderer>().material = mistakeMaterials[MathUtils.RandomInt(0, mistakeMaterials.Length - 1)];
        }

        internal void ChangeToYellowColor() {
            GetComponentInChildren<MeshRenderer>().material = boostMaterials[MathUtils.RandomInt(0, boostMaterials.Length - 1)];
        }

        internal void ChangeToNormalColor() {
            GetComponentInChildren<MeshRenderer>().material = normalMaterial;
        }

        private void SetColliderActive(bool isActive) {
            hexagonCollider.enabled = isActive;
        }

        /// <summary>
        /// The result feeds HexagonTouchDetector's scoring: true means a correct block, false means
        /// a boost use or a penalty.
        /// </summary>
        internal bool PlayerChoseThis(TweakValuesHereBlockGame tweakValuesHereBlockGame) {
            SetColliderActive(false);
            if (isRightChoice) {
                ChangeToGreenColor();
            } else {
                hexagonCollider.enabled = false;
                if (tweakValuesHereBlockGame.IsBoostActive) {
                    ChangeToYellowColor();
                } else {
                    ChangeToRedColor();
                }
                StartCrackAnimation();
            }
            return isRightChoice;
        }

        private void StartCrackAnimation() {
            animator.SetBool("FadeOut", true);
        }

        public void FadeOutFinished() {
            animator.SetBool("FadeOut", false);
            SetColliderActive(true);
            ChangeToNormalColor();
        }
    }
}
