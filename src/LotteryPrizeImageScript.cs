/*
 * Holds the prize image and the selection marker of one prize button.
 */
using UnityEngine.UI;
using UnityEngine;

public class LotteryPrizeImageScript : MonoBehaviour {

    public Image prizeImage;

    public Image itemMarker;
}
