/*
 * On Awake, adds this object under its ScenePopups key to the popups of the manager for its scene;
 * while that manager is being destroyed, the object is neither added nor destroyed.
 */
using Assets.MeldeBex.MainMenu;
using UnityEngine;

class RegisterScenePopupsScript : MonoBehaviour {

	public SwipingScenes scene;
	public ScenePopups scenePopup;

	void Awake()
	{
		SwipingSceneManager currentSceneManager = null;
		GameObject.FindWithTag("ScrollingManager").GetComponent<ScrollingManager>()
			.swipingSceneManagers.TryGetValue(scene, out currentSceneManager);
	    if (!currentSceneManager.currentlyBeingDestroyed) 
	    {
	        currentSceneManager.scenePopups.Add(scenePopup, gameObject);		        
	    }
	}
}
