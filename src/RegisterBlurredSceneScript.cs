/*
 * On Awake, registers this object as the blurred scene of the manager for its SwipingScenes value,
 * without checking whether that manager is being destroyed.
 */
using Assets.MeldeBex.MainMenu;
using UnityEngine;

public class RegisterBlurredSceneScript : MonoBehaviour 
{

	public SwipingScenes scene;

	void Awake() 
	{
		SwipingSceneManager currentSceneManager = null;
		GameObject.FindWithTag("ScrollingManager").GetComponent<ScrollingManager>()
			.swipingSceneManagers.TryGetValue(scene, out currentSceneManager);
		currentSceneManager.blurredScene = gameObject;
	}

}
