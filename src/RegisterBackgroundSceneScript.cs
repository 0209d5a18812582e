/*
 * On Awake, registers this object as the background of the scene manager for its SwipingScenes
 * value, looked up in the tagged ScrollingManager, or destroys itself if that manager is currently
 * being destroyed.
 */
using Assets.MeldeBex.MainMenu;
using UnityEngine;

class RegisterBackgroundSceneScript : MonoBehaviour
{

	public SwipingScenes scene;

	void Awake()
	{
		SwipingSceneManager currentSceneManager = null;
		GameObject.FindWithTag("ScrollingManager").GetComponent<ScrollingManager>()
			.swipingSceneManagers.TryGetValue(scene, out currentSceneManager);
        if( currentSceneManager.currentlyBeingDestroyed )
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            currentSceneManager.backgroundScene = gameObject;
        }
	}
}
