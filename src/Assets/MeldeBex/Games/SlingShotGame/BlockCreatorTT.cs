/*
 * Cuts one texture into blocksInX vertical strips, each a GameObject with its own material offset,
 * collider and BlockActorTT, and builds bottom and top rows of HolderActor slots under
 * holderContainer. Start needs gameLogic.Initialize to run first, because strips and holders are
 * registered into arrays it allocates. CreateBlocks then places everything and passes control to
 * gameSchedule. Afterwards the strips get their row targets from GetTargetPosition and call
 * ShowHolders whenever a tween ends. With isIntegration set, the layout changes: there are no
 * bottom holders, the top row uses a fixed scale and spacing, and strips start on the bottom row.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Assets.MeldeBex.QuadResizing;
using Utils;

namespace Assets.MeldeBex.Games.SlingShotGame
{	
	class BlockCreatorTT : MonoBehaviour
    {
        internal int blocksInX = 5;
        public Mesh blockMesh;
        public Material blockMaterial;
        private Vector3 originalScale;
        private Vector3 holderScale;
        private float delta;
        private float origin;
        private List<BlockActorTT> listOfBlockActors = new List<BlockActorTT>();

        private BlockActorTT[] blockActors;

        public MeshRenderer meshRenderer;
        public BoostLineActor boostLineActor;

        public TweakValuesHereSlingShotGame tweakValuesHereSlingShotGame;
        private readonly string holderName = "Holder";
        /// <summary>
        /// Overwritten from tweakValuesHereSlingShotGame in Initialize; on the bottom row a strip
        /// is this fraction of its full size.
        /// </summary>
        public float scalingFactorOfBlocks = 0.95f;

        public GameScheduleTT gameSchedule;
        public GameLogicTT gameLogic;
        public GameObject adImageGameObject;

        public Texture2D texture;
        public Texture2D holderTexture;
        public Material holderMaterial;
        public Transform holderContainer;
        public Transform blockContainer;
        private readonly string I_TEXT = "i: ";
        private readonly string J_TEXT = ", j: ";
        public MakeQuadFitScreen makeQuadFitScreen;
        public bool isIntegration;
        internal readonly Vector3 integrationTopRowScale = new Vector3(0.72715f,3.164759f,1);

        internal float GetScalingFactorOfBlocks () {
            return scalingFactorOfBlocks;
        }

        internal void Initialize () {
            scalingFactorOfBlocks = tweakValuesHereSlingShotGame.scalingFactorOfBlocks;
            texture = tweakValuesHereSlingShotGame.GetTexture();
            meshRenderer.material.mainTexture = texture;
            if(makeQuadFitScreen) {
                makeQuadFitScreen.SetTexture(texture);
                makeQuadFitScreen.Resize();
            }
        }

        internal float GetOriginalScaleX () {
            return originalScale.x;
        }
        internal float GetOriginalScaleY () {
            return originalScale.y;
        }
        
        void Start () {
            listOfBlockActors.Clear();
            // Must come before CreateBlocks, since GameLogicTT sizes its block and holder arrays
            // here from its own blocksInX setting.
            gameLogic.Initialize();
            if(tweakValuesHereSlingShotGame != null) {
                blocksInX = tweakValuesHereSlingShotGame.blocksInX;
            }
            blockActors = new BlockActorTT[blocksInX];
            // originalScale is the size of the whole picture; each strip later gets one
            // blocksInX-th of its x.
            if(makeQuadFitScreen != null) {
                makeQuadFitScreen.Resize();
                if(isIntegration) {
                    originalScale = new Vector3(5.0596876f,4.4042163f,1);
                }
                else {
                    originalScale = transform.localScale;
                }
            }
            else {
                float scaleFactorT = 4.9f;
                originalScale = new Vector3(scaleFactorT,scaleFactorT,1);
            }
            // The whole-picture quad is hidden, so only the strips show the image.
            meshRenderer.enabled = false;
            CreateBlocks(texture);
        }
        
        void SetRowPositions () {
            if(isIntegration) {
                gameLogic.SetBottomRowYPosition(-2.8f);
                gameLogic.SetTopRowYPosition(3.274f);
            }
            else {
                gameLogic.SetBottomRowYPosition(-3.33464f);
                gameLogic.SetTopRowYPosition(3.33464f);
            }
        }

        void CreateBlocks (Texture2D texture) {
            Vector2 size = new Vector2(0.5f, 0.5f);
            Vector3 newScale = new Vector3(originalScale.x / blocksInX, originalScale.y, 1);

            // origin centres the row on x = 0. With originalScale.x 5 and 5 strips, delta is 1 and
            // origin is -2, so the slots sit at -2, -1, 0, 1 and 2.
            delta = originalScale.x / blocksInX; //width of block
            origin = ((-delta) * ((float)blocksInX / 2.0f - 0.5f));
			
            // Row heights must be set before the loop, because integration strips are placed on
            // the bottom row.
            SetRowPositions();

            for(int i = 0; i < blocksInX; i++) {
                GameObject gameObj = new GameObject();
				gameObj.transform.parent = blockContainer;
                gameObj.transform.localScale = newScale;
                BoxCollider2D collider = gameObj.AddComponent<BoxCollider2D>();
                BlockActorTT blockActor = gameObj.AddComponent<BlockActorTT>();
				blockActor.SetGameLogic(gameLogic);
				// Strip i starts as the correct piece for slot i and sits in that slot;
				// GameLogicTT's scramble relies on blockActors[i] having correct index i.
				blockActor.SetCorrectIndex(i);
				blockActor.SetBlockCreator(this);

                gameLogic.SetBlockAtPosition(blockActor, i);
                gameObj.name = i.ToString();



                MeshRenderer meshRenderer = gameObj.AddComponent<MeshRenderer>();
                
                blockActor.SetMeshRenderer(meshRenderer);

                // Each strip gets its own Material copy, so the per-strip texture offset from
                // SetTexture doesn't change the others.
                meshRenderer.material = new Material(blockMaterial);
                int pixelWidth = Mathf.CeilToInt((float)texture.width / Screen.width);
                if(i == blocksInX-1) { //a small hack to get around rounding errors.
                    pixelWidth = 0;
                }
                int widthX = CalculateWidthX(texture, blocksInX, pixelWidth);

                MeshFilter meshFilter = gameObj.AddComponent<MeshFilter>();
                meshFilter.mesh = blockMesh;
                meshRenderer.sortingOrder = -4;
                SetTexture(meshRenderer, i);
                float newPosX = origin + delta * i;
				
				if(isIntegration) {
					gameObj.transform.position = new Vector3(newPosX,gameLogic.getBottomRowPosition(),0);
				}
				else {
					gameObj.transform.position = new Vector3(newPosX,0,0);
				}
				
				blockActors[i] = blockActor;
                listOfBlockActors.Add(blockActor);
            }
            // Chooses the slot the boost line links: the strip with that correct index and the top
            // holder above it. listOfBlockActors[k] is strip k because strips were added in order.
            int indexRandomCreated = MathUtils.RandomInt(0, listOfBlockActors.Count-1);

            float workingScaleX = originalScale.x / blocksInX * scalingFactorOfBlocks;
            float workingScaleY = originalScale.y * scalingFactorOfBlocks;
            // Bottom holders match a strip's bottom-row size. Non-integration top holders divide
            // the factor back out, to full strip size, matching SetPosition's top-row scale.
            holderScale = new Vector3(workingScaleX,workingScaleY,1);
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < blockActors.Length; i++) {
                for(int j = 0; j <= 1;j++) {
					if(isIntegration && j == 0) { //no holderActor in bottom row
						continue;
					}
                    GameObject gameObj = new GameObject();
					gameObj.transform.parent = holderContainer;
					if (isIntegration) {
						if(j == 0) {
							gameObj.transform.localScale = holderScale;
						}
						else {
							gameObj.transform.localScale = integrationTopRowScale;
						}
					}
					else {
						if(j == 0) {
							gameObj.transform.localScale = holderScale;
						}
						else {
							gameObj.transform.localScale = holderScale / scalingFactorOfBlocks;
						}
					}
                    
                    HolderActor holderActor = gameObj.AddComponent<HolderActor>();
                    gameLogic.SetHolderAtPosition(holderActor, i,j);

                    // The builder is cleared and reused for each holder, so holder names come out
                    // as I_TEXT, i, J_TEXT, j.
                    stringBuilder.Remove(0, stringBuilder.Length);
                    stringBuilder.Append(I_TEXT);
                    stringBuilder.Append(i.ToString());
                    stringBuilder.Append(J_TEXT);
                    stringBuilder.Append(j.ToString());
                    gameObj.name = stringBuilder.ToString();
                    MeshRenderer meshRenderer = gameObj.AddComponent<MeshRenderer>();
                    holderActor.SetMeshRenderer(meshRenderer);

                    MeshFilter meshFilter = gameObj.AddComponent<MeshFilter>();
                    meshFilter.mesh = blockMesh;

                    meshRenderer.material = new Material(blockMaterial);
                    meshRenderer.material.mainTexture = holderTexture;
                    meshRenderer.sortingOrder = -4;
                    holderActor.SetDefaultMaterial(meshRenderer.material);
                    holderActor.SetHolderMaterial(holderMaterial);
                    // The last value, -5, is what stays: one below the strips' -4.
                    meshRenderer.sortingOrder = -5;
                    float newPosX;
					if(isIntegration && j == 1) {
						newPosX = GetIntegrationXPositionTopRow(i);
					}
					else {
						newPosX = origin + delta * i;
					}
                    float newPosY;
                    if(j==0) {
                        newPosY = gameLogic.getBottomRowPosition();
                    }
                    else {
                        newPosY = gameLogic.getTopRowPosition();
                    }
                    // Holders sit at z 1, while resting strips are at z 0.
                    gameObj.transform.position = new Vector3(newPosX,newPosY,1);
                    // Applies only outside integration; with boost off, the line object is
                    // deactivated here.
                    if(j == 1 && i == indexRandomCreated && !isIntegration) {
						if(tweakValuesHereSlingShotGame.IsBoostActive) {
							boostLineActor.SetBoostedBlockActor(listOfBlockActors[indexRandomCreated]);
							boostLineActor.SetHolder(holderActor);
						}
						else {
							boostLineActor.gameObject.SetActive(false);
						}
                    }
                }
            }
			
            StartGame();
        }

		private float GetIntegrationXPositionTopRow (int index) {
			// Centres integration top-row slots on x = 0 with spacing integrationTopRowScale.x;
			// with 5 strips, index 0 lies at -2 widths and index 4 at +2.
			return (integrationTopRowScale.x) * (index - blocksInX / 2f + 0.5f);
		}
		
        private int CalculateWidthX (Texture2D texture, int blocksInX, int pixelWidth) {
            return (int)((float)texture.width / (float)blocksInX + pixelWidth);
        }

        void StartGame () {
            HideHolders();
            gameSchedule.StartGame();
        }

        void SetTexture (MeshRenderer meshRenderer, int index) {
            meshRenderer.material.mainTexture = texture;
			
			


            // A tiling of 1/blocksInX and an offset of index/blocksInX show one vertical slice;
            // with 5 strips, strip 2 gets scale 0.2 and offset 0.4, covering u 0.4 to 0.6.
            meshRenderer.material.mainTextureScale = new Vector2(
                (float)texture.width / (float)blocksInX / texture.width, 1
            );

            meshRenderer.material.mainTextureOffset = new Vector2(
                (float)(index * texture.width) / (float)blocksInX / texture.width, 0
            );
			
            
        }

        internal void ShowHolders () {
			// Every strip calls this at the end of each tween, so the holders hidden by StartGame
			// reappear when the first tween lands.
			holderContainer.gameObject.SetActive(true);
        }
        
        internal void HideHolders () {
			holderContainer.gameObject.SetActive(false);
        }

        internal Vector3 GetTargetPosition (int index, PositionsY positionY) {
			// Only TOP in integration uses the integration spacing; every other case uses block
			// spacing. Rows other than TOP or BOTTOM, such as the MIDDLE row used by reset, map to
			// y = 0.
			float x;
			if(isIntegration && positionY == PositionsY.TOP) {
				x = GetIntegrationXPositionTopRow(index);
			}
			else {
				x = origin + delta * index;
			}
			
			float y;
			switch(positionY) {
				case PositionsY.TOP:
					y = gameLogic.getTopRowPosition();
					break;
				case PositionsY.BOTTOM:
					y = gameLogic.getBottomRowPosition();
					break;
				default:
					y = 0;
					break;
			}
			Vector3 targetPosition = new Vector3(x,y,0);
			return targetPosition;
        }

		private void SetBlockActorAtPosition (BlockActorTT blockActor, int i) {
			blockActor.SetPositionAtIndex(i);
			listOfBlockActors.Remove(blockActor);
		}

		internal float getDeltaX () {
			return delta;
		}
		
		internal float getOriginX () {
			return origin;
		}
    }
}
