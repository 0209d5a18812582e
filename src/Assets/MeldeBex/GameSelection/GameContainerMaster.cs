/*
 * Owns a fixed set of game tiles and drives their setup and refresh. Subclasses customize through
 * AnotherAwake and AnotherOnEnable, because Awake and OnEnable here are private Unity messages.
 */
using UnityEngine;

namespace Assets.MeldeBex.GameSelection
{
    internal abstract class GameContainerMaster : MonoBehaviour
    {
        /// <summary>
        /// Each slot must be assigned in the inspector; both loops dereference every element.
        /// </summary>
        public GameContainerActor[] gameContainerActors = new GameContainerActor[3];

        protected static Logger logger = new Logger(typeof(GameContainerMaster));

        protected virtual void AnotherAwake()
        {
        }

        /// <summary>
        /// The subclass hook runs first so it can assign game types before Initialize re-applies
        /// them on each tile.
        /// </summary>
        void Awake()
        {
            AnotherAwake();
            foreach (GameContainerActor gameContainerActor in gameContainerActors)
            {
                gameContainerActor.Initialize();
            }
        }

        protected virtual void AnotherOnEnable()
        {
        }

        /// <summary>
        /// Tiles refresh before the subclass hook; GameContainerMasterMaps may then reroll game
        /// types and refresh again.
        /// </summary>
        void OnEnable()
        {
            UpdateGameContainers();
            AnotherOnEnable();
        }

        internal void UpdateGameContainers()
        {
            foreach (GameContainerActor gameContainerActor in gameContainerActors)
            {
                gameContainerActor.UpdateAllElements();
            }
        }
    }
}
