using UnityEngine;

/// <summary>
/// After a login the player's data is another one, so the loaded swiping scenes and their tutorial
/// scenes are built again from it.
/// </summary>
static class ReloadAppScript
{
    internal static void ReloadTutorialAndCurrentSwipingScenes()
    {
        ScrollingManager scrollingManager = GameObject.FindGameObjectWithTag("ScrollingManager").GetComponent<ScrollingManager>();
        foreach (SwipingSceneManager swipingSceneManager in scrollingManager.swipingSceneManagers.Values)
        {
            swipingSceneManager.DestroyScene();
        }
        scrollingManager.LoadScene();
    }
}
