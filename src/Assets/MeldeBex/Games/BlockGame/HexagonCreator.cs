/*
 * Lays out the 40-cell hexagon board over this quad. It sets the quad's texture from
 * TweakValuesHere, fits the quad to the screen and builds the index list. It then instantiates one
 * hexagon per index, sizes it, registers its collider with HexagonTouchDetector, gives it its
 * materials and places it. The filled 9x9 array, null where there is no cell, goes to
 * GameStateControllerBlockGame.HexagonsWereCreated. Resize has to run before the spacing is
 * computed, because the spacing reads the quad's localScale.
 */
using System.Collections.Generic;
using Assets.MeldeBex.QuadResizing;
using UnityEngine;

namespace Assets.MeldeBex.Games.BlockGame {
    public class HexagonCreator : MonoBehaviour {

        private readonly string hexagonName = "Hexagon";
        private List<int[]> hexagonIndexes = new List<int[]>();
        private GameObject[,] hexagonsByIndex = new GameObject[9, 9];
        public GameObject hexagonPrototype;
        public Material normalMaterial;
        public Material greenMaterial;
        public Material[] mistakeMaterials;
        public Material[] boostMaterials;
        public MakeQuadFitScreen makeQuadFitScreen;

        private void Start() {
            TweakValuesHereBlockGame tweakValuesHereBlockGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereBlockGame>();
            GetComponent<MeshRenderer>().material.mainTexture = tweakValuesHereBlockGame.GetTexture();
            initializeHexagonIndexes();
            makeQuadFitScreen.Resize();
            // y is the vertical step, a quarter of the fitted quad's height. x is y / sqrt(3) *
            // 1.5, about 0.866 * y: a quad 8 units tall gives y = 2 and x about 1.73.
            var y = transform.localScale.y / 4;
            var x = y / Mathf.Sqrt(3) * (1 + Mathf.Sin(30 * Mathf.Deg2Rad));
            HexagonTouchDetector hexagonTouchDetector = GetComponent<HexagonTouchDetector>();
            for (int i = 0; i < hexagonsByIndex.GetLength(0); i++) {
                for (int j = 0; j < hexagonsByIndex.GetLength(1); j++) {
                    hexagonsByIndex[i, j] = null;
                }
            }
            // 40 matches the entries from initializeHexagonIndexes: 2 + 4 + 6 + 8 + 8 + 6 + 4 + 2.
            for (int i = 0; i < 40; i++) {
                var hexagon = Instantiate(hexagonPrototype);
                hexagon.name = hexagonName;
                hexagon.transform.parent = transform;
                hexagon.GetComponent<HexagonSizer>().Rescale(tweakValuesHereBlockGame.isIntegration);
                hexagonTouchDetector.AddHexagonColliders(hexagon);
                HexagonActor hexagonActor = hexagon.GetComponent<HexagonActor>();
                hexagonActor.setNormalMaterial(normalMaterial);
                hexagonActor.setGreenMaterial(greenMaterial);
                hexagonActor.setMistakeMaterials(mistakeMaterials);
                hexagonActor.setBoostMaterials(boostMaterials);
                // The second index sets the horizontal offset from the centre at 4. Each step of
                // it also shifts y by half a step, so neighbouring lines are staggered: index {0,
                // 0} lands at (-4x, -1.5y) and {2, 5} at (x, -2y).
                var xCoord = (hexagonIndexes[i][1] - 4) * x;
                var yCoord = (hexagonIndexes[i][0] - 4 - (hexagonIndexes[i][1] - 4) / 2f + 0.5f) * y;
                hexagon.transform.position = new Vector3(xCoord, yCoord, 10);
                hexagonsByIndex[hexagonIndexes[i][0], hexagonIndexes[i][1]] = hexagon;
            }
            GetComponent<GameStateControllerBlockGame>().HexagonsWereCreated(hexagonsByIndex);
        }

        /// <summary>
        /// First indices run only from 0 to 7, each with its own range of second indices, so the
        /// board is a hexagon-shaped block and the rest of the 9x9 array stays null.
        /// </summary>
        private void initializeHexagonIndexes() {
            AddHexagonIndexes(0, 0, 1);
            AddHexagonIndexes(1, 0, 3);
            AddHexagonIndexes(2, 0, 5);
            AddHexagonIndexes(3, 0, 7);
            AddHexagonIndexes(4, 1, 8);
            AddHexagonIndexes(5, 3, 8);
            AddHexagonIndexes(6, 5, 8);
            AddHexagonIndexes(7, 7, 8);
        }

        private void AddHexagonIndexes(int columnIndex, int minRowIndex, int maxRowIndex) {
            for (int i = minRowIndex; i <= maxRowIndex; i++) {
                hexagonIndexes.Add(new int[] { columnIndex, i });
            }
        }
    }
}
