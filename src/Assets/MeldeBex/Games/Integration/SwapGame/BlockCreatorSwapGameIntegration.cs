/*
 * Builds the swap puzzle: a blocksInX by blocksInY grid of textured tiles under the BlockContainer
 * object, centred on averageOrigin with one tile height between centres. Each tile is first
 * created in its correct cell, registered with the game logic and given a copy of blockMaterial
 * carrying its own texture. The tiles are then dealt out again at random, avoiding a tile's own
 * cell while more than one tile is left, and placed at once without tweening. Tiles read origin
 * and spacing back through the getters.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace Assets.MeldeBex.Games.Integration.SwapGame
{
    class BlockCreatorSwapGameIntegration : MonoBehaviour
    {

        public Material blockMaterial;
        public Mesh blockMesh;

        internal int blocksInX = 3;
        internal int blocksInY = 2;

        public GameLogicSwapGameIntegration gameLogic;

        Sprite originalSprite;

        Vector3 originalLocalScale;

        [Range(0.9f, 1)]
        public float scalingFactor = 0.99f;
        float deltaX;
        float deltaY;

        float originX;
        float originY;

        BlockActorSwapGameIntegration[,] blockActors;

        public Texture2D[] textures;

        List<BlockActorSwapGameIntegration> listOfBlockActors = new List<BlockActorSwapGameIntegration>();

        public Vector2 averageOrigin;

        [Range(0.5f, 5)]
        public float worldHeightOfBlock;

        private readonly string I_TEXT = "i: ";
        private readonly string J_TEXT = "j: ";

        // Use this for initialization
        void Start()
        {
            blockActors = new BlockActorSwapGameIntegration[blocksInX, blocksInY];
            CreateBlocks();
        }

        private void CreateBlocks()
        {
            originalLocalScale = transform.localScale;


            Transform blockContainer = GameObject.Find("BlockContainer").transform;

            Vector2 blockPivot = new Vector2(0.5f, 0.5f);
            // Tiles are drawn at scalingFactor of the cell size, leaving a small gap, e.g. 0.99
            // leaves 1% between neighbours.
            Vector3 blockScale = new Vector3(worldHeightOfBlock * scalingFactor, worldHeightOfBlock * scalingFactor, 1);

            deltaX = worldHeightOfBlock;
            deltaY = worldHeightOfBlock;

            // Centres the grid: with a height of 2 and 3 columns, originX is -2 plus
            // averageOrigin.x, giving columns at -2, 0 and 2 around it; 2 rows sit at -1 and 1.
            originX = -deltaX * (blocksInX - 1f) / 2f + averageOrigin.x;
            originY = -deltaY * (blocksInY - 1f) / 2f + averageOrigin.y;


            
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

            for (int i = 0; i < blocksInX; i++)
            {
                for (int j = 0; j < blocksInY; j++)
                {

                    var block = new GameObject();

                    block.transform.parent = blockContainer;

                    block.transform.localScale = blockScale;

                    BoxCollider2D boxCollider2D = block.AddComponent<BoxCollider2D>();

                    BlockActorSwapGameIntegration blockActor = block.AddComponent<BlockActorSwapGameIntegration>();
                    blockActor.SetGameLogic(gameLogic);
                    // SetBlockCreator reads origin and delta, which are already set above.
                    blockActor.SetBlockCreator(this);

                    // The game logic's Awake has already sized the grid this writes into.
                    gameLogic.SetBlockAtPosition(blockActor, i, j);

                    //block naming
                    stringBuilder.Remove(0, stringBuilder.Length);
                    stringBuilder.Append(I_TEXT);
                    stringBuilder.Append(i);
                    stringBuilder.Append(J_TEXT);
                    stringBuilder.Append(j);
                    // Names read like "i: 0j: 1".
                    block.name = stringBuilder.ToString();

                    blockActor.SetCorrectIndex(i, j);


                    MeshRenderer meshRenderer = block.AddComponent<MeshRenderer>();
                    MeshFilter meshFilter = block.AddComponent<MeshFilter>();

                    meshFilter.mesh = blockMesh;

                    meshRenderer.material = new Material(blockMaterial);

                    blockActor.SetMeshRenderer(meshRenderer);

                    // Textures are taken row by row from the lowest row, so 3 by 2 needs six:
                    // column 1 of row 1 takes texture 1 * 3 + 1 = 4.
                    Texture2D texture = textures[j * blocksInX + i];
                    meshRenderer.material.mainTexture = texture;

                    float translatedX = originX + deltaX * i;
                    float translatedY = originY + deltaY * j;

                    block.transform.position = new Vector3(translatedX, translatedY, 0);

                    blockActors[i, j] = blockActor;
                    listOfBlockActors.Add(blockActor);

                }
            }

            //set it null
            for (int i = 0; i < blocksInX; i++)
            {
                for (int j = 0; j < blocksInY; j++)
                {
                    // Cleared so every cell is dealt a tile in the next pass.
                    blockActors[i, j] = null;
                }
            }

            //fill it with remaining blockActors.
            for (int i = 0; i < blocksInX; i++)
            {
                for (int j = 0; j < blocksInY; j++)
                {
                    if (!blockActors[i, j])
                    {
                        BlockActorSwapGameIntegration blockActor = null; ;
                        if (listOfBlockActors.Count > 1)
                        {
                            bool wasRandomSuccessful = false;
                            // The loop ends because each tile has a distinct correct cell, so with
                            // two or more tiles left at least one belongs elsewhere.
                            while (!wasRandomSuccessful)
                            {
                                blockActor = listOfBlockActors[MathUtils.RandomInt(0, listOfBlockActors.Count - 1)];

                                if (!(i == blockActor.GetCorrectIndex(true) && j == blockActor.GetCorrectIndex(false)))
                                {
                                    wasRandomSuccessful = true;
                                }
                            }
                        }
                        else
                        {
                            // The last tile is placed even if this is its own cell.
                            blockActor = listOfBlockActors[0];
                        }

                        SetBlockActorAtPosition(blockActor, i, j);
                    }
                }
            }

        }

        private void SetBlockActorAtPosition(BlockActorSwapGameIntegration blockActor, int i, int j)
        {

            blockActor.SetPosition(i, j);

            gameLogic.SetBlockAtPosition(blockActor, i, j);
            // Removing the placed tile deals each tile exactly once.
            listOfBlockActors.Remove(blockActor);
        }

        internal float getDeltaX()
        {
            return deltaX;
        }

        internal float getOriginX()
        {
            return originX;
        }

        internal float getDeltaY()
        {
            return deltaY;
        }

        internal float getOriginY()
        {
            return originY;
        }
    }
}
