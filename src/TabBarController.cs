using UnityEngine;

/// <summary>
/// Tabs of the registration/login popup: shows one content and hides the one shown before.
/// otherContent holds every content the tab buttons switch to.
/// </summary>
public class TabBarController : MonoBehaviour
{
    public GameObject activeContent;
    public GameObject[] otherContent;

    public void changeToContent(GameObject content)
    {
        activeContent.SetActive(false);
        content.SetActive(true);
        activeContent = content;
    }
}
