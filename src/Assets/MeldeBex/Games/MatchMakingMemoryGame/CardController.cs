using UnityEngine;

namespace Assets.MeldeBex.Games.MatchMakingMemoryGame
{
    /// <summary>
    /// One card: shows its back while covered and its part of the ad while uncovered. The two cards
    /// of a pair share the pair index and the part.
    /// </summary>
    public class CardController : MonoBehaviour
    {
        private GameStateController gameStateController;
        private MeshRenderer meshRenderer;
        private Material frontMaterial;
        private Material backMaterial;
        private bool isUncovered;
        internal int pairIndex;
        internal int position;

        internal void Initialize(GameStateController gameStateController, int position, int pairIndex, Material frontMaterial, Material backMaterial)
        {
            this.gameStateController = gameStateController;
            this.position = position;
            this.pairIndex = pairIndex;
            this.frontMaterial = frontMaterial;
            this.backMaterial = backMaterial;
            meshRenderer = GetComponent<MeshRenderer>();
            SetUncovered(false);
        }

        internal void SetUncovered(bool isUncovered)
        {
            this.isUncovered = isUncovered;
            meshRenderer.material = isUncovered ? frontMaterial : backMaterial;
        }

        internal bool IsUncovered()
        {
            return isUncovered;
        }

        void OnMouseDown()
        {
            gameStateController.CardTouched(this);
        }

        /// <summary>
        /// The tutorial hand's tap, taken even while the player may not touch the cards yet.
        /// </summary>
        public void ChooseCardThroughCode()
        {
            gameStateController.CardChosen(this);
        }
    }
}
