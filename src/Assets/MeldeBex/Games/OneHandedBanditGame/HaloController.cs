/*
 * Builds and toggles the boost highlight halos. InitializeHalos creates two inactive halos for
 * each playable reel, one above and one flipped below, laid across the same horizontal slots as
 * the reels. SetActiveHalos shows or hides one reel's pair.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.OneHandedBanditGame
{
    public class HaloController : MonoBehaviour
    {
        public GameObject haloPrefab;
        private GameObject[] halos;
        internal void InitializeHalos(int numberOfRolls, float marginPartsWidthFraction)
        {
            // Slot i*2 holds the top halo and slot i*2+1 the bottom halo of reel i, with reels
            // counted from 0 without the margin strips.
            halos = new GameObject[numberOfRolls * 2];
            // Widths are fractions of the screen width: with 4 rolls and margin 0.026, each slot
            // is 0.237 wide and the first centre sits at 0.1445.
            float baseWidth = ((1f - (marginPartsWidthFraction * 2f)) / numberOfRolls);
            float firstPositionX = marginPartsWidthFraction + (baseWidth / 2f);
            float widthToHeightRatio = 16f / 9f;
            // Evaluates to 5·(W/H)·9/16, which is 5 on a 16:9 screen and 5.625 on a 2:1 screen.
            float halfHeightOfCamera = 5 / (widthToHeightRatio / Screen.width * Screen.height);
            for (int i = 0; i < numberOfRolls; i++)
            {
                for (int j = 0; j <= 1; j++)
                {
                    GameObject halo = Instantiate(haloPrefab);
                    halos[i * 2 + j] = halo;
                    halo.transform.SetParent(transform);
                    float yPositionOfHalo;
                    if (j == 0)
                    {
                        yPositionOfHalo = +(halfHeightOfCamera);
                    }
                    else
                    {
                        yPositionOfHalo = -(halfHeightOfCamera);
                    }
                    // Converts the 0–1 slot centre to world x, taking the screen width as 10·W/H
                    // units centred on 0.
                    halo.transform.position = new Vector3(((firstPositionX + i * baseWidth - 0.5f) * 10 * Screen.width / Screen.height), yPositionOfHalo, -7);
                    halo.transform.localScale = new Vector3(baseWidth * 10 * Screen.width / Screen.height, 0.45f, 1f);
                    if (j == 1)
                    {
                        halo.transform.eulerAngles = new Vector3(0f, 0f, 180f);
                    }
                    halo.SetActive(false);
                }
            }
        }
        internal void SetActiveHalos(int indexOfRoll, bool isActive)
        {
            for (int i = 0; i <= 1; i++)
            {
                halos[indexOfRoll * 2 + i].SetActive(isActive);
            }
        }
    }
}
