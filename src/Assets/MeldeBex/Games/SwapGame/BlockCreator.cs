/*
 * Cuts the configured texture into a blocksInX by blocksInY grid of block objects, each showing
 * its own tile of the image, then shuffles them for the swap puzzle. Initialize must run before
 * Start so that Start finds the grid size and texture already set; TweakValuesHereSwapGame's Awake
 * calls it. CreateBlocks registers every block with GameLogic in its solved cell. If the boost is
 * active, it asks GameLogic for a random chain of connected blocks and moves that chain, glued
 * together, to a random place where it fits. It then fills every remaining cell with a random
 * leftover block and starts the countdown through GameSchedule.
 */
using System.Text;
using Assets.MeldeBex.QuadResizing;
using UnityEngine;
using Utils;

namespace Assets.MeldeBex.Games.SwapGame
{

    internal class BlockCreator : MonoBehaviour
    {

        public Material blockMaterial;
        public Mesh blockMesh;
        private Sprite originalSprite;
        /// <summary>
        /// Quad scale captured in Start after the screen fit; deltaX and deltaY are derived from
        /// it.
        /// </summary>
        private Vector3 originalLocalScale;
        /// <summary>
        /// Spacing between neighbouring block centres, and below, the centre of cell (0, 0). All
        /// four are set in CreateBlocks, so the getters return zero until Start has run.
        /// </summary>
        private float deltaX, deltaY;
        private float originX, originY;
        internal int blocksInX, blocksInY;
        /// <summary>
        /// Maps each cell to its block while the blocks are created. During the shuffle it is
        /// cleared and holds only the moved chain, so the live grid is the one in GameLogic.
        /// </summary>
        private BlockActor[,] blockActors;
        /// <summary>
        /// Solved cells of the connected chain in chain order, as returned by
        /// GameLogic.MakeConnectedBlocks; only set when the boost is active.
        /// </summary>
        private IntVector2[] connectedBlockIndexes;
        private TweakValuesHereSwapGame tweakValuesHereSwapGame;
        private GameLogic gameLogic;
        private Texture2D texture;
        public GameObject glueGameObject;

        /// <summary>
        /// Pool of actors not yet dealt during the shuffle. SetBlockActorAtPosition removes each
        /// actor as it is placed, so no block lands in two cells.
        /// </summary>
        private System.Collections.Generic.List<BlockActor> listOfBlockActors = new System.Collections.Generic.List<BlockActor>();
        private readonly string I_TEXT = "i: ";
        private readonly string J_TEXT = "j: ";

        /// <summary>
        /// Runs after TweakValuesHereSwapGame has applied the loaded texture and values, so the
        /// grid is allocated with the final size. It also shows the whole texture on this quad.
        /// </summary>
        internal void Initialize()
        {
            tweakValuesHereSwapGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereSwapGame>();
            blocksInX = tweakValuesHereSwapGame.blocksInX;
            blocksInY = tweakValuesHereSwapGame.blocksInY;
            blockActors = new BlockActor[blocksInX, blocksInY];

            texture = tweakValuesHereSwapGame.GetTexture();
            var meshRenderer = GetComponent<MeshRenderer>();
            meshRenderer.material.mainTexture = texture;
        }

        void Start()
        {
            // The quad is fitted to the screen before its scale is read, so the block spacing
            // follows the fitted size.
            GetComponent<MakeQuadFitScreen>().Resize();

            originalLocalScale = transform.localScale;
            CreateBlocks(texture);
        }

        private void CreateBlocks(Texture2D texture)
        {
            gameLogic = GameObject.Find("GameLogicContainer").GetComponent<GameLogic>();
            Transform blockContainer = GameObject.Find("BlockContainer").transform;
            Vector2 pivot = new Vector2(0.5f, 0.5f);
            Vector3 scaleOfAdImage = GameObject.Find("AdImage").transform.localScale;
            float playImageScalingValue = tweakValuesHereSwapGame.scalingFactorOfBlocks;
            // Block size per axis is the AdImage scale divided by the cell count, times
            // scalingFactorOfBlocks. With a factor below 1, blocks are drawn smaller than their
            // spacing.
            var scaleOfBlock = new Vector3(scaleOfAdImage.x * playImageScalingValue / blocksInX, scaleOfAdImage.y * playImageScalingValue / blocksInY, scaleOfAdImage.z);
            deltaX = originalLocalScale.x / blocksInX;
            deltaY = originalLocalScale.y / blocksInY;

            // Centres the grid on world x = 0 and y = 0, because the positions below are set in
            // world space. With 4 columns and deltaX 0.5, originX is -0.75 and the columns sit at
            // -0.75, -0.25, 0.25 and 0.75.
            originX = -deltaX * (blocksInX - 1) / 2;
            originY = -deltaY * (blocksInY-1) / 2;

            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < blocksInX; i++)
            {
                for (int j = 0; j < blocksInY; j++)
                {
                    var block = new GameObject();
                    block.transform.parent = blockContainer;
                    block.transform.localScale = scaleOfBlock;

                    block.AddComponent<BoxCollider2D>();
                    var blockActor = block.AddComponent<BlockActor>();
                    blockActor.SetGameLogic(gameLogic);
                    blockActor.SetCorrectIndex(i, j);
                    blockActor.SetBlockCreator(this);

                    // Registers the block in its solved cell. MakeConnectedBlocks below looks
                    // actors up in GameLogic's grid by these cells, and the shuffle later
                    // overwrites every entry.
                    gameLogic.SetBlockAtPosition(blockActor, i, j);

                    // One builder is reused and cleared on each pass; the name comes out as "i:
                    // 2j: 3" for column 2, row 3.
                    stringBuilder.Remove(0, stringBuilder.Length);
                    stringBuilder.Append(I_TEXT);
                    stringBuilder.Append(i);
                    stringBuilder.Append(J_TEXT);
                    stringBuilder.Append(j);
                    block.name = stringBuilder.ToString();
                    var meshRenderer = block.AddComponent<MeshRenderer>();
                    var meshFilter = block.AddComponent<MeshFilter>();
                    meshFilter.mesh = blockMesh;
                    // Each block gets its own material copy because each needs its own texture
                    // offset; a shared material would give every block the same tile.
                    meshRenderer.material = new Material(blockMaterial);
                    blockActor.SetMeshRenderer(meshRenderer);


                    meshRenderer.material.mainTexture = texture;
                    // The texture sizes cancel, leaving 1/blocksInX by 1/blocksInY of the texture
                    // per block. With 4 columns and 3 rows the scale is (0.25, 0.333).
                    meshRenderer.material.mainTextureScale = new Vector2((float)texture.width / blocksInX / texture.width, (float)texture.height / blocksInY / texture.height);
                    // Offset picks tile (i, j): with 4 columns and 3 rows, block (2, 1) starts at
                    // (0.5, 0.333).
                    meshRenderer.material.mainTextureOffset = new Vector2(i * texture.width / (float)blocksInX / texture.width, j * texture.height / (float)blocksInY / texture.height);

                    var posX = originX + deltaX * i;
                    var posY = originY + deltaY * j;
                    
                    block.transform.position = new Vector3(posX, posY, 0);
                    blockActors[i, j] = blockActor;

                    listOfBlockActors.Add(blockActor);
                }
            }

            // Cell the chain's first block moves to; it stays (0, 0) when the boost is off.
            int anchorX = 0, anchorY = 0;
            IntVector2[] indexesOfConnectedBlocks = new IntVector2[tweakValuesHereSwapGame.amountOfConnectedBlocks];
            BlockActor[] tempConnectedBlocks = new BlockActor[tweakValuesHereSwapGame.amountOfConnectedBlocks];
            if (tweakValuesHereSwapGame.IsBoostActive)
            {
                // The chain starts at a random cell, and its cells are the solved positions of the
                // blocks that end up glued together.
                connectedBlockIndexes = gameLogic.MakeConnectedBlocks(MathUtils.RandomInt(0, blocksInX - 1), MathUtils.RandomInt(0, blocksInY - 1));

                bool gotTheRandomIndex = false;
                // Retries random anchors until the whole chain, shifted so that its first block
                // lands on (anchorX, anchorY), lies inside the grid. This terminates because the
                // chain's original position always fits.
                while (!gotTheRandomIndex)
                {
                    anchorX = MathUtils.RandomInt(0, blocksInX - 1);
                    anchorY = MathUtils.RandomInt(0, blocksInY - 1);

                    bool fitsInTheBoard = true;

                    for (int i = 0; i < connectedBlockIndexes.Length; i++)
                    {
                        // Moves chain cell i by the same offset that takes the chain's first cell
                        // to the anchor, so the chain keeps its shape.
                        indexesOfConnectedBlocks[i] = GetIndexOfConnectedBlocks(i, anchorX, anchorY);

                        if (indexesOfConnectedBlocks[i].x < 0
                            || indexesOfConnectedBlocks[i].x > blocksInX - 1
                            || indexesOfConnectedBlocks[i].y < 0
                            || indexesOfConnectedBlocks[i].y > blocksInY - 1)
                        {
                            fitsInTheBoard = false;
                        }
                    }

                    if (fitsInTheBoard)
                    {
                        gotTheRandomIndex = true;
                    }
                }

                for (int i = 0; i < tweakValuesHereSwapGame.amountOfConnectedBlocks; i++)
                {
                    // Collects the chained actors while blockActors still maps solved cells to
                    // actors, before it is cleared below.
                    tempConnectedBlocks[i] = blockActors[connectedBlockIndexes[i].x, connectedBlockIndexes[i].y];
                }
            }

            // Empties the creation grid, so that only cells taken by the moved chain count as
            // filled in the fill pass.
            for (int i = 0; i < blocksInX; i++)
            {
                for (int j = 0; j < blocksInY; j++)
                {
                    blockActors[i, j] = null;
                }
            }
            if (tweakValuesHereSwapGame.IsBoostActive)
            {
                for (int i = 0; i < connectedBlockIndexes.Length; i++)
                {
                    // Recomputes the shifted cell for the accepted anchor and places the chained
                    // actor there, which also takes it out of the pool.
                    indexesOfConnectedBlocks[i] = GetIndexOfConnectedBlocks(i, anchorX, anchorY);

                    SetBlockActorAtPosition(tempConnectedBlocks[i], indexesOfConnectedBlocks[i].x, indexesOfConnectedBlocks[i].y);
                    blockActors[indexesOfConnectedBlocks[i].x, indexesOfConnectedBlocks[i].y] = tempConnectedBlocks[i];
                    // One glue piece per link, so a chain of 3 gets 2. Each piece is parented to
                    // the earlier block and turned toward the next one.
                    if (i != connectedBlockIndexes.Length - 1)
                    {
                        var glue = Instantiate(glueGameObject);
                        GlueActor glueActor = glue.AddComponent<GlueActor>();
                        DirectionEnum direction = GetDirection(indexesOfConnectedBlocks[i], indexesOfConnectedBlocks[i + 1]);
                        glueActor.SetUpGlue(tempConnectedBlocks[i].transform, direction);
                    }
                }

            }


            for (int i = 0; i < blocksInX; i++)
            {
                for (int j = 0; j < blocksInY; j++)
                {
                    // Unity's object truth test: true only for cells the chain did not fill.
                    if (!blockActors[i, j])
                    {
                        BlockActor random = null;
                        // Draws random pool actors until one belongs elsewhere, so no block is
                        // dealt into its own solved cell. With two or more actors, their solved
                        // cells differ, so at least one qualifies and the loop ends.
                        if (listOfBlockActors.Count > 1)
                        {
                            bool done = false;
                            while (!done)
                            {
                                random = listOfBlockActors[MathUtils.RandomInt(0, listOfBlockActors.Count - 1)];
                                IntVector2 correctIndex = random.GetCorrectIndex();
                                if (i != correctIndex.x || j != correctIndex.y)
                                {
                                    done = true;
                                }
                            }
                        }
                        else
                        {
                            // With one actor left there is no choice, so it may land in its own
                            // solved cell.
                            random = listOfBlockActors[0];
                        }
                        SetBlockActorAtPosition(random, i, j);
                    }
                }
            }

            // Shuffle done: hands over to GameSchedule, which hides the blocks and runs the
            // countdown.
            gameLogic.gameObject.GetComponent<GameSchedule>().StartGame();
        }

        /// <summary>
        /// Direction from the first cell to the second, testing x before y; chain neighbours differ
        /// on one axis only. Example: (2, 1) to (1, 1) gives Left, and (1, 1) to (1, 2) gives Up.
        /// </summary>
        private DirectionEnum GetDirection(IntVector2 first, IntVector2 second)
        {
            if(first.x > second.x)
            {
                return DirectionEnum.Left;
            }
            else if(first.x < second.x)
            {
                return DirectionEnum.Right;
            }
            else if(first.y > second.y)
            {
                return DirectionEnum.Down;
            }
            else
            {
                return DirectionEnum.Up;
            }
        }


        /// <summary>
        /// Chain cell i relative to chain cell 0, plus the anchor. Example: chain (3, 1), (3, 2),
        /// (2, 2) with anchor (0, 0) gives (0, 0), (0, 1), (-1, 1), which fails the bounds test and
        /// forces a new anchor.
        /// </summary>
        private IntVector2 GetIndexOfConnectedBlocks(int i, int deltaIndexX, int deltaIndexY)
        {
            int x = connectedBlockIndexes[i].x - connectedBlockIndexes[0].x + deltaIndexX;
            int y = connectedBlockIndexes[i].y - connectedBlockIndexes[0].y + deltaIndexY;
            return new IntVector2(x, y);
        }



        /// <summary>
        /// Places an actor in cell (i, j): tells the actor its cell, records it in GameLogic's grid
        /// and drops it from the pool, so the fill pass cannot deal it twice.
        /// </summary>
        private void SetBlockActorAtPosition(BlockActor blockActor, int i, int j)
        {
            blockActor.SetPosition(i, j);
            gameLogic.SetBlockAtPosition(blockActor, i, j);
            listOfBlockActors.Remove(blockActor);
        }


        /// <summary>
        /// Cell (i, j) sits at originX + deltaX * i, originY + deltaY * j in world space, as laid
        /// out in CreateBlocks.
        /// </summary>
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
