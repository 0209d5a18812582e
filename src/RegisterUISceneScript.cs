/*
 * On Awake, registers this object as the UI scene of the manager for its SwipingScenes value, or
 * destroys itself if that manager is currently being destroyed.
 */
using Assets.MeldeBex.MainMenu;
using UnityEngine;

class RegisterUISceneScript : MonoBehaviour
{

	public SwipingScenes scene;

	void Awake()
	{
		SwipingSceneManager currentSceneManager = null;
		GameObject.FindWithTag("ScrollingManager").GetComponent<ScrollingManager>()
			.swipingSceneManagers.TryGetValue(scene, out currentSceneManager);
	    if (currentSceneManager.currentlyBeingDestroyed) 
	    {
	        GameObject.Destroy(gameObject);
	    }
	    else 
	    {
	        currentSceneManager.uiScene = gameObject;
	    }
	}
}
