/*
 * Manages one swipeable scene in two layers: a blurred placeholder, and a full background scene
 * loaded additively on demand together with optional UI, tutorial and popup objects.
 * LoadSceneBlurred loads the placeholder and places it horizontally. LoadScene swaps to the
 * background, starting LoadSceneBackground on the ImmortalMonoBehaviour's coroutine runner if it
 * is not loaded yet. DestroyScene removes everything except the placeholder. The uiActive and
 * soundActive flags hold the requested state so it can be applied once loading finishes.
 * Translate, GetXPosition and SetXPosition move both layers together during swiping.
 */
using UnityEngine;
using Assets.MeldeBex.MainMenu;
using System.Collections;
using Assets.MeldeBex.TutorialManager;
using Assets.MeldeBex.Services;
using System.Collections.Generic;
using Assets.MeldeBex.Task;
using Assets.MeldeBex.MainMenu.ActiveBoosts;
using Assets.MeldeBex.Utils;
using Assets.MeldeBex.GameSelection;
using Assets.MeldeBex.Request;
using UnityEngine.UI;

public class SwipingSceneManager
{
	SwipingScenes swipingScene;
	private ScrollingManager scrollingManager;
	private float sceneWidth;
	/// <summary>
	/// This class only clears these objects, never assigns them. blurredScene and backgroundScene
	/// are used without null checks once their loads complete.
	/// </summary>
	public GameObject blurredScene;
	public GameObject backgroundScene;
	public GameObject uiScene;
	public GameObject tutorialScene;
	public GameObject questMap;
	public GameObject activeBoosts;
	private Coroutine backgroundCoroutine;
	private Coroutine tutorialCoroutine;
	/// <summary>
	/// Requested states, kept even while the background is not loaded, so that LoadScene and
	/// LoadSceneBackground can apply them later.
	/// </summary>
	private bool uiActive;
	private bool soundActive;
	public Dictionary<ScenePopups, GameObject> scenePopups = new Dictionary<ScenePopups, GameObject>();
	/// <summary>
	/// True from DestroyScene until the next LoadScene.
	/// </summary>
	internal bool currentlyBeingDestroyed;

	public SwipingSceneManager (SwipingScenes swipingScene, ScrollingManager scrollingManager, float sceneWidth)
	{
		this.swipingScene = swipingScene;
		this.sceneWidth = sceneWidth;
		this.scrollingManager = scrollingManager;
	}

	private readonly static Logger logger = new Logger (typeof(SwipingSceneManager));

	internal void SetSwipingSceneManagerActiveForGames(bool active)
	{
		if (uiScene != null) {
			if (active) {
				// The UI is shown only if this is the ScrollingManager's active scene, while
				// hiding applies in every case.
				if (scrollingManager.activeSwipingScene == swipingScene) {
					uiScene.SetActive (true);
				}
			} else {
				uiScene.SetActive (false);
			}
		}
		if (tutorialScene != null) {
			tutorialScene.SetActive (active);
		}
	}

	IEnumerator LoadSceneBackground() {
		// The scene name is the enum value with Background appended; for example, a value X loads
		// XBackground.
		AsyncOperation async = Application.LoadLevelAdditiveAsync(swipingScene+"Background");
		yield return async;
		// Cleared before the setup, so CheckIfSceneLoadingIsComplete at the end sees the load as
		// finished and swaps the layers.
		backgroundCoroutine = null;
		// Kept hidden while it is set up; CheckIfSceneLoadingIsComplete activates it.
		backgroundScene.SetActive (false);
		logger.Debug ("loaded sceneBackground for "+swipingScene);
		// Matches the blurred scene's current x, with y and z set to 0.
		backgroundScene.transform.position =  new Vector3(blurredScene.transform.position.x,0,0);
		backgroundScene.transform.SetParent (scrollingManager.transform, false);
		AttachEasterEggToScene ();
		if (backgroundScene.GetComponent<SoundSystem>() != null) {
			if (soundActive) {
				backgroundScene.GetComponent<SoundSystem>().soundMuted = false;
			} else {
				backgroundScene.GetComponent<SoundSystem>().soundMuted = true;
			}
		}
		// The tutorial is loaded here only when none is loaded or loading; LoadTutorialScene
		// returns at once if uiScene is null.
		if (tutorialScene == null && tutorialCoroutine==null) {
			LoadTutorialScene ();
		}
		logger.Debug ("loaded sceneUI for "+swipingScene);
		if (uiScene != null) {
			uiScene.SetActive (false);
			// The UI goes under the canvas manager rather than the scrolling world and stays
			// hidden until ActivateUI's action runs.
			uiScene.transform.SetParent (scrollingManager.canvasManager.transform, false);
		}
		foreach (KeyValuePair<ScenePopups, GameObject> scenePopup in scenePopups) {
			scenePopup.Value.SetActive (false);
		}
		CheckIfSceneLoadingIsComplete ();
	}

	IEnumerator LoadBlurredScene() {
		//Loading blurredScene
		AsyncOperation async = Application.LoadLevelAdditiveAsync(swipingScene.ToString());
		yield return async;
		//position the scene
		int sceneIndex = (int)swipingScene;
		if (sceneIndex > scrollingManager.amountOfSwipingScenes/2) {
			sceneIndex = sceneIndex - scrollingManager.amountOfSwipingScenes;
		}
		blurredScene.transform.position =  new Vector3(sceneIndex*sceneWidth,0,0);
		blurredScene.transform.SetParent (scrollingManager.transform, false);

		scrollingManager.CheckIfBlurredSceneLoadingIsFinished ();
	}

	private void CheckIfSceneLoadingIsComplete() {
		// Swaps layers only when no background load is pending; the ScrollingManager is notified
		// in either case.
		if (backgroundCoroutine == null) {
			blurredScene.SetActive (false);
			backgroundScene.SetActive (true);

			if (uiActive) {
				ActivateUI ();
			}
		}
		scrollingManager.SceneLoadingIsComplete (swipingScene);
	}

	public void LoadScene() {
		logger.Debug ("loadScene "+swipingScene);
		currentlyBeingDestroyed = false;
		// Already loaded: swaps back from the placeholder at once and restores the UI's requested
		// visibility.
		if (backgroundScene != null) {
			blurredScene.SetActive (false);
			backgroundScene.SetActive (true);
			if (uiScene != null) {
				uiScene.SetActive (uiActive);
			}
			
		} else {
			// Keeps a second call made during loading from starting a duplicate load.
			if (backgroundCoroutine == null) {
				// The coroutine runs on the ImmortalMonoBehaviour because this class is not a
				// MonoBehaviour.
				backgroundCoroutine = GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().GetMonoBehaviour().StartCoroutine(LoadSceneBackground());
			} 
		}
	}

	public void AttachEasterEggToScene() {
		EasterEgg currentEasterEgg = EasterEggService.GetEasterEggForScene (swipingScene);
		if (currentEasterEgg != null) {
			GameObject easterEgg = Object.Instantiate(Resources.Load("EasterEggPrefab")) as GameObject;
			easterEgg.transform.SetParent (backgroundScene.transform, false);
			// orthographicSize / Screen.height * Screen.width is half the visible world width. The
			// egg therefore moves right by (1 - xPosition) half-widths and down by (1 - yPosition)
			// half-heights. Example: size 5 on a 16:9 screen with xPosition 0.25 moves right by
			// 0.75 * 8.89 ≈ 6.67. z is fixed at -0.5.
			easterEgg.transform.position = new Vector3 (easterEgg.transform.position.x+(Camera.main.orthographicSize/Screen.height)*Screen.width*(1-currentEasterEgg.xPosition), easterEgg.transform.position.y - Camera.main.orthographicSize*(1-currentEasterEgg.yPosition), -0.5f);
			easterEgg.GetComponent<EasterEggScript> ().SetEasteregg (currentEasterEgg);
		}
	}

	public void DestroyScene() {
		currentlyBeingDestroyed = true;
		// Running loads are stopped first, so their coroutines never resume against destroyed
		// objects.
		if (backgroundCoroutine != null) {
			GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().GetMonoBehaviour().StopCoroutine (backgroundCoroutine);
			backgroundCoroutine = null;
		} 

		if (tutorialCoroutine != null) {
			GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().GetMonoBehaviour().StopCoroutine (tutorialCoroutine);
			tutorialCoroutine = null;
		}

		if (backgroundScene != null) {
			// questMap is cleared with the background, and the popups and activeBoosts with the
			// UI, so UpdateBoosts skips them afterwards.
			questMap = null;
			Object.Destroy (backgroundScene);
			this.backgroundScene = null;
		}
		if (uiScene != null) {
			scenePopups = new Dictionary<ScenePopups, GameObject>();
			activeBoosts = null;
			Object.Destroy (uiScene);
			this.uiScene = null;
		}
		if (tutorialScene != null) {
			Object.Destroy (tutorialScene);
			this.tutorialScene = null;
		}
		//Because of updates in currently visible scene
		if (blurredScene != null && !blurredScene.activeSelf) {
			// The placeholder becomes the visible layer again.
			blurredScene.SetActive(true);
		}
	}

	public void LoadSceneBlurred() {
		// The ScrollingManager is told when this finishes through
		// CheckIfBlurredSceneLoadingIsFinished.
		GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().GetMonoBehaviour().StartCoroutine(LoadBlurredScene());
	}
	
	public void Translate(float x) {
		blurredScene.transform.Translate(x,0,0);
		// The background moves only when loaded; the placeholder always moves.
		if (backgroundScene != null) {
			backgroundScene.transform.Translate(x,0,0);
		}
	}

	public float GetXPosition() {
		if (backgroundScene != null) {
			return backgroundScene.transform.position.x;	
		}
		return blurredScene.transform.position.x;
	}

	public void SetXPosition(float newX) {
		if (backgroundScene != null) {
			// The two-argument Vector3 constructor sets z to 0, so both layers end with z = 0.
			backgroundScene.transform.position = new Vector3 (newX, backgroundScene.transform.position.y);
		}
		blurredScene.transform.position = new Vector3 (newX, blurredScene.transform.position.y);
	}

	public GameObject GetGameObject() {
		if (backgroundScene != null) {
			return backgroundScene;
		} else {
			return blurredScene;
		}
	}

	public void ActivateUI() {
		logger.Debug ("activate UI of "+swipingScene);
		// Nothing is shown yet. The work is stored as the canvas manager's afterFadeAction,
		// replacing any earlier action, and uiActive becomes true only when it runs.
		scrollingManager.canvasManager.afterFadeAction = () => {
			if (uiScene != null) {
				uiScene.SetActive(true);
				//set StandardUI on top
				GameObject standardUI = GameObject.FindGameObjectWithTag("StandardUI");
				if(standardUI != null) {
					// Each SetAsLastSibling draws its object above the earlier ones. The final
					// order is StandardUI, this UI, full-screen canvases, then full-screen
					// dialogues on top.
					standardUI.transform.SetAsLastSibling();
				}	
				uiScene.transform.SetAsLastSibling();
				
				GameObject fullScreenCanvases = GameObject.FindGameObjectWithTag("FullScreenCanvases");
				if(fullScreenCanvases != null) {
					fullScreenCanvases.transform.SetAsLastSibling();
				}
				GameObject fullScreenDialogues = GameObject.FindGameObjectWithTag("FullscreenDialogues");
				if(fullScreenDialogues != null) {
					fullScreenDialogues.transform.SetAsLastSibling();
				}

				scrollingManager.canvasManager.ChangeStandardUI(swipingScene);
				if(tutorialScene == null && tutorialCoroutine == null) {
					LoadTutorialScene();
				}	
			}
			uiActive = true;
		};
	}

	public void DeactivateUI() {
		// Returns early when the deferred ActivateUI action has not run yet; that action still
		// shows the UI later.
		if(!uiActive) {
			return;
		}
		if (uiScene != null) {
			uiScene.SetActive (false);
		}
		uiActive = false;
	}

	//scene can have sound without beeing loaded
	public void ActivateSound() {
		if (soundActive) {
			return;
		}
		// Stored even while the background is unloaded; LoadSceneBackground applies it to the
		// SoundSystem after loading.
		soundActive = true;
		if (backgroundScene != null && backgroundScene.GetComponent<SoundSystem> () != null) {
			backgroundScene.GetComponent<SoundSystem> ().soundMuted = false;
		}
	}
	
	public void DeactivateSound() {
		if (!soundActive) {
			return;
		}
		soundActive = false;
		if (backgroundScene != null && backgroundScene.GetComponent<SoundSystem> () != null) {
			backgroundScene.GetComponent<SoundSystem> ().soundMuted = true;
		}
	}

	public void LoadTutorialScene(){
		// Tutorial scripts live on uiScene, so nothing loads without it.
		if (Config.HideTutorial() || uiScene == null) {
			return;
		}
		SceneTutorialScript[] sceneTutorialScripts = uiScene.GetComponents<SceneTutorialScript>();
		if (sceneTutorialScripts.Length > 0) {
			// Only the first script whose tutorial is neither finished nor disallowed is loaded;
			// break stops the search.
			foreach (SceneTutorialScript script in sceneTutorialScripts) {
				if (TutorialMaster.IsTutorialFinishedOrNotAllowed (script.tutorialName)) {
					logger.Debug ("Tutorial Was Rejected to Load");
				} else {
					logger.Debug ("tutorial WIll be loaded");
					logger.Debug (script.gameObject.name);
					logger.Debug ("started loading tutorial scene");
					logger.Debug (script.tutorialSceneName);
					tutorialCoroutine = GameObject.FindGameObjectWithTag ("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour> ().GetMonoBehaviour ().StartCoroutine (AsyncLoadTutorialScene (script.tutorialSceneName));
					break;
				}
			}
		} else {
			logger.Debug("NO TUTORIAL SCENE FOUND");
		}
	}

	IEnumerator AsyncLoadTutorialScene(string sceneName){
		AsyncOperation async = Application.LoadLevelAdditiveAsync (sceneName);
		yield return async;
		// Cleared first so later LoadTutorialScene checks no longer see a load in progress.
		tutorialCoroutine = null;
		if (tutorialScene != null) {
			logger.Debug ("finished loading tutorial");
			// Parented under the UI so the tutorial is shown, hidden and destroyed with it.
			tutorialScene.transform.SetParent(uiScene.transform, false);
		}
	}

	public void UpdateBoosts() {
		// Each part is refreshed only while its object is set; DestroyScene clears both.
		if (activeBoosts != null) {
			activeBoosts.GetComponent<BoosterController>().UpdateBoosts();
		}
		if (questMap != null) {
			questMap.GetComponent<GameContainerMaster> ().UpdateGameContainers ();
		}

	}
}
