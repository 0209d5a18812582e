/*
 * Looks up the SwipingSceneManager registered for the chosen scene, records this object as that
 * scene's tutorial, and hands its background scene to the first child TutorialPanelController.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.MeldeBex.MainMenu;

public class RegisterTutorialScript : MonoBehaviour {
    public SwipingScenes scene;
    private SwipingSceneManager swipingSceneManager; 

	void Awake() {
        GameObject.FindWithTag("ScrollingManager").GetComponent<ScrollingManager>().swipingSceneManagers.TryGetValue(scene, out swipingSceneManager);
        swipingSceneManager.tutorialScene = this.gameObject;
        this.gameObject.GetComponentsInChildren<TutorialPanelController>()[0].backgroundScene = swipingSceneManager.backgroundScene;
	}
}
