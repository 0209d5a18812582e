using UnityEngine;

/// <summary>
/// The way from a game back to the main menu: loads the menu's scene and switches the main menu's
/// components, kept alive and turned off during the game, on again.
/// </summary>
public class ScrollingMasterLoader : MonoBehaviour
{
    public void LoadScrollingManager()
    {
        Application.LoadLevel("ScrollingMasterLoaderScene");
        GameObject.FindGameObjectWithTag("MainMenuObject").GetComponent<MainMenuController>().SetMainMenuComponentsActiveForGames(true);
    }
}
