using UnityEngine;

/// <summary>
/// Prize panel: shows the prize description in the layout that fits the screen, portrait or
/// landscape.
/// </summary>
public class AutoOrientationSwitchScript : MonoBehaviour
{
    public GameObject prizeDescriptionPortrait;
    public GameObject prizeDescriptionLandscape;

    public void ActivatePrizeDescription()
    {
        bool isPortrait = Screen.height > Screen.width;
        prizeDescriptionPortrait.SetActive(isPortrait);
        prizeDescriptionLandscape.SetActive(!isPortrait);
    }
}
