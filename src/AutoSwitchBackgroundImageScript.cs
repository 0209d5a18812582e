using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Background of the prizes grid: switched to the half-size image while a prize description
/// takes the other half.
/// </summary>
public class AutoSwitchBackgroundImageScript : MonoBehaviour
{
    public Sprite backgroundImageHalf;

    public void BackgroundImageHalf()
    {
        GetComponent<Image>().sprite = backgroundImageHalf;
    }
}
