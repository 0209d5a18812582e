/*
 * Holds the authoritative map of which tile sits in which grid cell, swaps tiles on request,
 * decides when the "Perfekt!" text is shown and plays the landing sound. The map is sized in Awake
 * from the creator on the BlockContainer object, before the creator's Start fills it.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration.SwapGame
{
    class GameLogicSwapGameIntegration : MonoBehaviour
    {

        public Animator ac;

        BlockActorSwapGameIntegration[,] blockActors;
        /// <summary>
        /// Seconds a tile takes to tween to its cell.
        /// </summary>
        float timeToTweenToTargetPosition = 0.1f;
        readonly string cardFlipSound = "card_flip_vs2";
        SoundSystem soundService;

        bool wereTheBlocksInCorrectpositionLastTime = false;

        

        private void Awake()
        {
            soundService = GameObject.Find("SoundHolder").GetComponent<SoundSystem>();

            BlockCreatorSwapGameIntegration blockCreator = GameObject.Find("BlockContainer").GetComponent<BlockCreatorSwapGameIntegration>();
            blockActors = new BlockActorSwapGameIntegration[blockCreator.blocksInX, blockCreator.blocksInY];
        }

        internal float GetTimeToTweenToTargetPosition()
        {
            return timeToTweenToTargetPosition;
        }

        internal void SetBlockAtPosition(BlockActorSwapGameIntegration newBlock, int i, int j)
        {
            blockActors[i, j] = newBlock;
            
        }

        internal BlockActorSwapGameIntegration GetBlockAtPosition(int i, int j)
        {
            return blockActors[i, j];
        }

        internal void SetTouchingAllowed(bool isTouchingAllowed)
        {
            // Every cell must hold a tile, since foreach visits all of them.
            foreach (BlockActorSwapGameIntegration b in blockActors)
            {
                b.SetTouchingAllowed(isTouchingAllowed);
            }
        }


        /// <summary>
        /// oldIndex is the cell being invaded and newIndex the invader's cell: the tile at the
        /// invaded cell is sent to the invader's cell and the two map entries swap. It always
        /// returns true.
        /// </summary>
        internal bool InvadeBlockPosition(BlockActorSwapGameIntegration invader, int oldIndexX, int oldIndexY, int newIndexX, int newIndexY)
        {
            BlockActorSwapGameIntegration blockAtPosition = blockActors[oldIndexX, oldIndexY];

            blockActors[oldIndexX, oldIndexY].SetTargetPosition(newIndexX, newIndexY);

            blockActors[oldIndexX, oldIndexY] = invader;
            blockActors[newIndexX, newIndexY] = blockAtPosition;

            return true;
        }

        internal void TestIfBlocksAreInRightPositions()
        {
            //The loading screen turns this feature on otherwise.
            if (wereTheBlocksInCorrectpositionLastTime)
            {
                // The first check after a solved state hides the text and clears the flag without
                // looking at the tiles.
                GameObject.Find("Perfekt!").GetComponent<PerfectTextActor>().HideText();
                wereTheBlocksInCorrectpositionLastTime = false;
            }
            else
            {
                bool areTheyInRightPosition = true;
                int counter = 0;
                foreach (BlockActorSwapGameIntegration b in blockActors)
                {
                    if (!b.IsInCorrectIndex())
                    {
                        areTheyInRightPosition = false;
                    }
                    else
                    {
                        counter++;
                    }
                }

                // The text is shown only when every tile reports its correct cell.
                if (areTheyInRightPosition)
                {
                    GameObject.Find("Perfekt!").GetComponent<PerfectTextActor>().ShowText();
                }

                wereTheBlocksInCorrectpositionLastTime = areTheyInRightPosition;
                
            }

        }

        internal void PlayBlockInPositionSound()
        {
            soundService.PlaySoundEffect(cardFlipSound);
        }
    }
}
