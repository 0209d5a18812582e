/*
 * On Start, asks Unity to unload assets nothing references any more.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games
{
    internal class UnusedResourcesUnloaderScript : MonoBehaviour
    {
        private void Start()
        {
            Resources.UnloadUnusedAssets();
        }
    }
}
