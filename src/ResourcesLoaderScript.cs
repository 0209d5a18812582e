/*
 * Shows a sprite from Resources on an Image while enabled. On disable it clears the sprite and
 * unloads unused assets.
 */
using UnityEngine;
using UnityEngine.UI;

class ResourcesLoaderScript : MonoBehaviour {

	public Image image;
	public string resourceToLoad;

	void OnEnable () {
		image.overrideSprite = Resources.Load<Sprite>(resourceToLoad);
	}

	void OnDisable () {
		image.overrideSprite = null;
		Resources.UnloadUnusedAssets();
	}
}
