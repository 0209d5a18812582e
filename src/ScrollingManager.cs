/*
 * Drives a horizontal, wrapping ring of scenes, one per SwipingScenes value, so the first and last
 * values are neighbours. Start adds an InitialLoadingScript. LoadData removes it, loads the GUI
 * scene and creates a SwipingSceneManager for each scene, and once all report a blurred scene the
 * initial scene is chosen and the splash screen removed. After that, a mouse drag moves every
 * scene, and a release sets scrollTarget to a neighbour or back to the center. Update slides all
 * scenes until that target sits under the camera, then SceneChanged loads the active scene and its
 * two neighbours and destroys the others.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.MeldeBex.GUI.Quest;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.PushNotification;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.TutorialManager;
using com.jalvaria.core.dto.app;
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.UI;
using Assets.MeldeBex.Services;

public class ScrollingManager : MonoBehaviour {

    /// <summary>
    /// Spacing in world units between neighbouring scenes. It is handed to each SwipingSceneManager
    /// and used when a dragged scene is moved to the other side of the center.
    /// </summary>
    private const float SCENEWIDTH = 18;
    /// <summary>
    /// World units moved per pixel of mouse movement: a 50 pixel drag moves the scenes by 1 unit.
    /// </summary>
    private const float MOUSESENSITIVITY = 0.02f;
    /// <summary>
    /// How far from the camera the center scene must be dragged before a release switches to a
    /// neighbour instead of snapping back.
    /// </summary>
    private const float SCENEWIDTHINCOORDINATES = 10.7f;
    /// <summary>
    /// Auto-scroll speed in world units per second; it is scaled by Time.deltaTime each frame.
    /// </summary>
    private const float SCROLLSPEED = 22f;

    public GameObject scrollTarget;

    internal SwipingScenes activeSwipingScene;

    private Vector3 lastPosition;

    /// <summary>
    /// Set by HardLockScrolling and on every frame while Update slides toward scrollTarget. While
    /// it is set, drags are ignored and releases pick no new target.
    /// </summary>
    private bool scrollingHardLock;
    private bool scrollingUILock;
    private bool isTouchActive;

    public bool userIsDragging;

    /// <summary>
    /// These flags are static, so they apply to every ScrollingManager. When one is set, a release
    /// past the threshold in that direction snaps back to the center scene.
    /// </summary>
    public static bool scrollingToLeftIsLocked;
    public static bool scrollingToRightIsLocked;
    /// <summary>
    /// All three mouse callbacks return at once until RemoveSplashScreen sets this.
    /// </summary>
    public bool scrollingMasterLoadingFinished;

    public CanvasManager canvasManager;

    private static readonly Logger logger = new Logger(typeof(ScrollingManager));

    public int amountOfSwipingScenes;

    private Coroutine unloadUnusedAssetsCoroutine;

    /// <summary>
    /// RemoveSplashScreen reads this to choose between playing the intro video and possibly opening
    /// the win dialogue.
    /// </summary>
    public bool wasDeviceCall;
    
    /// <summary>
    /// Set only when a release switches scenes, so the swipe sound plays for swipes but not for
    /// ScrollToScene jumps.
    /// </summary>
    public bool sceneChanged;
    //contains all scenes that can be displayed
    public Dictionary<SwipingScenes, SwipingSceneManager> swipingSceneManagers = new Dictionary<SwipingScenes, SwipingSceneManager>();

    void Start() {
        amountOfSwipingScenes = Enum.GetNames(typeof (SwipingScenes)).Length;
        logger.Debug("amountOfSwipingScenes :" + amountOfSwipingScenes);
        //use the menu script to load the scenes 
        gameObject.AddComponent<InitialLoadingScript>();
        
        canvasManager = GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>();
    }

    /// <summary>
    /// Passes the flag to every scene manager and toggles the BoxCollider2D. Unity needs that
    /// collider to deliver OnMouseDown, OnMouseDrag and OnMouseUp, so with it off no swipe input
    /// arrives.
    /// </summary>
    internal void SetScrollingManagerActiveForGames(bool active)
    {
        foreach(SwipingScenes scene in Enum.GetValues(typeof(SwipingScenes)))
        {
            SwipingSceneManager curScene = swipingSceneManagers[scene];
            if(curScene != null)
            {
                curScene.SetSwipingSceneManagerActiveForGames(active);
            }
        }
        GetComponent<BoxCollider2D>().enabled = active;
    }

    void OnEnable()
    {
        // The dictionary stays empty until LoadBlurredScenes runs, so an enable before then only
        // logs that there is no center manager.
        CheckForTutorialScene();
    }


    /// <summary>
    /// Removes the InitialLoadingScript added in Start, then loads the GUI scene and the scene
    /// managers.
    /// </summary>
    public void LoadData() {
        Destroy(gameObject.GetComponent<InitialLoadingScript>());
        StartCoroutine(LoadStandardGui());
    }

    /// <summary>
    /// Waits for the additive load to complete before switching the standard UI to Portal, and only
    /// then creates the scene managers.
    /// </summary>
    private IEnumerator LoadStandardGui() {
        var async = Application.LoadLevelAdditiveAsync("GUI_Master");
        yield return async;
        canvasManager.ChangeStandardUI(SwipingScenes.Portal);

        LoadBlurredScenes();
    }

    /// <summary>
    /// Returns early while any manager still lacks its blurred scene or no CanvasManager is known.
    /// The first call that finds all of them present picks the initial scene and removes the splash
    /// screen. An empty dictionary counts as finished.
    /// </summary>
    public void CheckIfBlurredSceneLoadingIsFinished() {
        var sceneFinished = true;
        foreach(var kvp in swipingSceneManagers)
        {
            if(kvp.Value.blurredScene == null)
            {
                sceneFinished = false;
            }
        }

        if (!sceneFinished || canvasManager == null) {
            return;
        }

        //only allow remove splash screen if initial scene is loaded and the app knows everything it needs at startup
        EvaluateInitialScene();
        RemoveSplashScreen();
    }

    private void RemoveSplashScreen() {
        Destroy(GameObject.FindGameObjectWithTag("SplashScreen"));
        Resources.UnloadUnusedAssets();
		
        canvasManager.standardUIPanel.SetActive(true);
        CanvasManager.isCurrentPanelFullscreen = false;

        PushNotificationRegister.CheckForPushId();
        
        if (wasDeviceCall) {
            PlayIntroVideo();
            scrollingMasterLoadingFinished = true;
        } else {
            scrollingMasterLoadingFinished = true;
            var prizes = Assets.MeldeBex.Application.ApplicationHandler.GetJalvariaApplication().wonPrizes;
            if (prizes != null  && prizes.Count != 0)
            {
                canvasManager.changeUIPanel(FullScreenPanels.WinDialogue);
            }
        }

        var dialogueListener = GameObject.FindGameObjectWithTag("FullscreenDialogues")
                .GetComponent<AppDownloadPushNotificationListener>();
            dialogueListener.CheckRewardsInStartCall();
    }

    /// <summary>
    /// Maps the current tutorial to the scene it starts in. No TutorialMaster instance gives None,
    /// which falls to the default case like null and every unlisted value, so Portal is used.
    /// </summary>
    internal void EvaluateInitialScene(){
        TutorialType? currentTutorial;
        TutorialMaster tutorialMaster = TutorialMaster.getInstance();
        if (tutorialMaster != null)
        {
            currentTutorial = tutorialMaster.GetCurrentTutorialType();
        }
        else
        {
            currentTutorial = TutorialType.None;
        }
        logger.Debug("Check if tutorial was played " + currentTutorial.ToString());
        if (currentTutorial != null)
        {
            switch (currentTutorial)
            {
                case TutorialType.ShopTutorial1:
                case TutorialType.ShopTutorial2:
                case TutorialType.ShopTutorial3:
                    ScrollToScene(SwipingScenes.Shop);
                    break;
                case TutorialType.Quest1Tutorial:
                case TutorialType.Debrief1Tutorial:
                case TutorialType.Quest2Tutorial:
                case TutorialType.EmergencyTutorial:
                    ScrollToScene(SwipingScenes.FunPark);
                    break;
                case TutorialType.Debrief2Tutorial:
                case TutorialType.LotteryTutorial:
                    ScrollToScene(SwipingScenes.Lottery);
                    break;
                case TutorialType.CoinTutorial:
                    ScrollToScene(SwipingScenes.House);
                    break;
                default:
                    ScrollToScene(SwipingScenes.Portal);
                    break;
            }
        }
        else
        {
            ScrollToScene(SwipingScenes.Portal);
        }
    }

    /// <summary>
    /// Shows the black overlay, then the first timer calls the Android activity with the intro file
    /// path under persistentDataPath and marks the ImmortalMonoBehaviour as navigating away. A
    /// second timer, started at the same time with 6 instead of 2, hides the overlay again.
    /// AndroidJavaClass works only in Android builds.
    /// </summary>
    internal void PlayIntroVideo() {
        var blackOverlay = GameObject.Find("BlackOverlay");
       
		blackOverlay.GetComponent<SpriteRenderer>().enabled = true;
        StartCoroutine(Assets.MeldeBex.Utils.Timer.WaitEndOfFrame(2, () => {
            var filePath = Application.persistentDataPath + "/intro";
            using (var androidPlugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var activity = androidPlugin.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    var immortalMonoBehaviour = GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>();
                    immortalMonoBehaviour.isNavigatingAway = true;
                    activity.Call("goToJalvariaActivity", filePath);
                }
            }
        }));

        StartCoroutine(Assets.MeldeBex.Utils.Timer.WaitEndOfFrame(6, () => {
            blackOverlay.GetComponent<SpriteRenderer>().enabled = false;
        }));
    }

    /// <summary>
    /// Each manager starts its blurred load as soon as it is added;
    /// CheckIfBlurredSceneLoadingIsFinished later waits for all of them.
    /// </summary>
    private void LoadBlurredScenes() {
        foreach (SwipingScenes scene in Enum.GetValues(typeof(SwipingScenes))){
            SwipingSceneManager curSceneManager = new SwipingSceneManager(scene, this, SCENEWIDTH);
            swipingSceneManagers.Add(scene, curSceneManager);
            curSceneManager.LoadSceneBlurred();
        }
    }

    /// <summary>
    /// Keeps only the active scene and its two ring neighbours: with five scenes and scene 0
    /// active, scenes 4 and 1 are loaded and 2 and 3 are destroyed. Destroying runs first, so the
    /// asset unload started right after can free what those scenes used. Only the active scene gets
    /// UI, sound and afterFadeAction; the neighbours have UI and sound turned off.
    /// </summary>
    internal void LoadScene() {
        int activeSwipingSceneIndex = (int) activeSwipingScene;
        int leftSceneIndex = GetLeftIndex(activeSwipingSceneIndex);
        int rightSceneIndex = GetRightIndex(activeSwipingSceneIndex);
        foreach(var kvp in swipingSceneManagers) {
            int curScene = (int)kvp.Key;
            if (curScene != activeSwipingSceneIndex && curScene != leftSceneIndex && curScene != rightSceneIndex) {
                logger.Debug("destroying scene: "+ (SwipingScenes) curScene);
                kvp.Value.DestroyScene();     
            }
        }

        // At most one unload runs at a time. The coroutine clears this field when it finishes, so
        // a later LoadScene can start another.
        if (unloadUnusedAssetsCoroutine == null) {
            unloadUnusedAssetsCoroutine = StartCoroutine (UnloadUnusedAssets ());    
        }
        
        foreach(var kvp in swipingSceneManagers) {
            int curScene = (int)kvp.Key;
            if (curScene == activeSwipingSceneIndex || curScene == leftSceneIndex || curScene == rightSceneIndex) {
                logger.Debug("loading scene: "+ (SwipingScenes) curScene);
                kvp.Value.LoadScene();
                if (curScene == activeSwipingSceneIndex) {
                    kvp.Value.ActivateUI();
                    kvp.Value.ActivateSound();
                    canvasManager.afterFadeAction();

                } else {
                    kvp.Value.DeactivateUI();
                    kvp.Value.DeactivateSound();
                }
            }
        }
    }

    private IEnumerator UnloadUnusedAssets () {
        AsyncOperation async = Resources.UnloadUnusedAssets ();
        yield return async;
        unloadUnusedAssetsCoroutine = null;
    }

    internal void CheckForTutorialScene() {
        logger.Debug(activeSwipingScene.ToString());
        SwipingSceneManager centerSceneManager = null;
        swipingSceneManagers.TryGetValue(activeSwipingScene, out centerSceneManager);
        if (centerSceneManager != null) {
            centerSceneManager.LoadTutorialScene();
        } else {
            logger.Debug("centerSceneManager is null");
        }
    }

    /// <summary>
    /// Reports from any scene other than the active one are ignored.
    /// </summary>
    public void SceneLoadingIsComplete(SwipingScenes swipingScene) {
        if(activeSwipingScene == swipingScene) {
            canvasManager.afterFadeAction();
            canvasManager.fadeInGui();
        }
    }

    void Update() {
        if(!userIsDragging) {
            MoveSceneInDirectionOfCenter();
        }  
    }

    /// <summary>
    /// Each frame moves every scene by at most SCROLLSPEED times deltaTime, clamped to the distance
    /// left, so scrollTarget ends up under the camera. Example: camera at x 0, target at x -5 and
    /// deltaTime 0.02 give distance.x 5, so all scenes move by +0.44. Within 0.1 units the GUI
    /// fades in, the target is cleared, the hard lock is released and SceneChanged runs.
    /// </summary>
    private void MoveSceneInDirectionOfCenter() {
        if (scrollTarget == null) {
            return;
        }

        // This is set again on every frame while moving, so a HardUnlockScrolling call during a
        // slide lasts only until the next frame.
        scrollingHardLock = true;
        var cameraTransform = Camera.main.transform;
        Vector3 distance = cameraTransform.position - scrollTarget.transform.position;
        float deltaX = Time.deltaTime * SCROLLSPEED;

        if (distance.x < 0) {
            deltaX = -deltaX;
        }

        logger.Verbose("deltaX " + deltaX);

        if (Math.Abs(deltaX) > Math.Abs(distance.x)) {
            deltaX = distance.x;
        }


        foreach(var kvp in swipingSceneManagers) {
            kvp.Value.Translate(deltaX);
        }

        if (Mathf.Abs((cameraTransform.position - scrollTarget.transform.position).x) < 0.1f) {
            logger.Verbose("Scrolling Stopped");
            canvasManager.fadeInGui();
            scrollTarget = null;
            scrollingHardLock = false;
            SceneChanged();
        }
    }

    /// <summary>
    /// Runs on release. The full 3D distance between the camera and the center scene is compared
    /// with SCENEWIDTHINCOORDINATES. Past it, a negative x (the scene dragged right of the camera)
    /// picks the left neighbour and a positive x picks the right one, unless that direction's
    /// static lock is set. Below it, the center scene becomes the target again.
    /// </summary>
    private void CalculateNewScrollTarget() {
        var cameraTransform = Camera.main.transform;

        SwipingSceneManager curSceneManager = null;
        swipingSceneManagers.TryGetValue(activeSwipingScene, out curSceneManager);

        SwipingSceneManager leftSceneManager = null;
        int leftIndex = GetLeftIndex((int) activeSwipingScene);
        swipingSceneManagers.TryGetValue((SwipingScenes) leftIndex, out leftSceneManager);

        SwipingSceneManager rightSceneManager = null;
        int rightIndex = GetRightIndex((int) activeSwipingScene);
        swipingSceneManagers.TryGetValue((SwipingScenes) rightIndex, out rightSceneManager);

        float distanceToCenterScene = (cameraTransform.position - curSceneManager.GetGameObject().transform.position).magnitude;
        float distanceX = (cameraTransform.position - curSceneManager.GetGameObject().transform.position).x;
        logger.Verbose("distanceToCenterScene "+ distanceToCenterScene);
        logger.Verbose("distance.x "+ distanceX);

        if (distanceToCenterScene >= SCENEWIDTHINCOORDINATES) {
            if (distanceX < 0) {
                if (scrollingToLeftIsLocked){
                    logger.Verbose("Wanted to scroll left but it was locked!");
                    scrollTarget = curSceneManager.GetGameObject();

                }else {
                    logger.Verbose("Scrolling to left!");
                    activeSwipingScene = (SwipingScenes) GetLeftIndex((int)activeSwipingScene);
                    scrollTarget = leftSceneManager.GetGameObject();
                    sceneChanged = true;

                }

            } else {
                if (scrollingToRightIsLocked){
                    logger.Debug("Wanted to scroll right but it was locked!");
                    scrollTarget = curSceneManager.GetGameObject();

                }else {
                    logger.Debug("Scrolling to right!");
                    activeSwipingScene = (SwipingScenes)GetRightIndex((int)activeSwipingScene);
                    scrollTarget = rightSceneManager.GetGameObject();
                    sceneChanged = true;

                }
            }
        } else {
            scrollTarget = curSceneManager.GetGameObject();    
        }

        logger.Debug("SnapBackToCenter of scene: "+ activeSwipingScene);
    }

    /// <summary>
    /// Runs when a slide reaches its target. The swipe sound plays only if a release switched
    /// scenes, and the flag is cleared. Tutorial handling, loading of the active scene and its
    /// neighbours, and resetting of quest map animations follow in that order.
    /// </summary>
    private void SceneChanged () {
        logger.Debug("scene changed to "+activeSwipingScene);
        EasterEggService.CheckForEastereggs();

        if (sceneChanged) {
            var canvasGameObject = GameObject.FindGameObjectWithTag("CanvasManager");
            canvasGameObject.GetComponent<SoundSystem>().PlaySoundEffect("swipe");
            sceneChanged = false;   
        }
        
        HandleTutorialStart();
        LoadScene();
        ResetQuestMaps();
    }

    /// <summary>
    /// This runs only while tutorials are not hidden and the coin tutorial has no finish time.
    /// Arriving at House advances NavigationTutorial and arriving at FunPark advances CoinTutorial,
    /// each time passing that tutorial's length as both step values. Both cases turn off scrolling
    /// when UI is touched.
    /// </summary>
    private void HandleTutorialStart() {
        if (!Assets.MeldeBex.Utils.Config.HideTutorial()){
            if (!Assets.MeldeBex.Application.ApplicationHandler.GetJalvariaApplication().playerTutorial.coinTutorial.finishedOn.HasValue) {
                //Detect first time navigation (Mission 1 toturial)
                TutorialMaster tutMaster = TutorialMaster.getInstance();
                switch(activeSwipingScene){
                    case SwipingScenes.House: {
                        int lengthOfTutorial = TutorialMaster.GetLengthOfTutorial(TutorialType.NavigationTutorial);
                        tutMaster.IncreaseTutorialStep(TutorialType.NavigationTutorial,lengthOfTutorial,lengthOfTutorial);
                        CanvasManager.EnableScrollingWhenUIisTouched = false;
                        break;
                    }
                    case SwipingScenes.FunPark: {
                        int lengthOfTutorial = TutorialMaster.GetLengthOfTutorial(TutorialType.CoinTutorial);
                        tutMaster.IncreaseTutorialStep(TutorialType.CoinTutorial,lengthOfTutorial, lengthOfTutorial);
                        CanvasManager.EnableScrollingWhenUIisTouched = false;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Jumps at once: translating every scene by camera x minus target x puts the target under the
    /// camera. The next Update without a drag therefore finds it within 0.1 units and runs
    /// SceneChanged. Any fullscreen panel other than the standard UI is hidden first. sceneChanged
    /// stays unset, so no swipe sound plays.
    /// </summary>
    public void ScrollToScene (SwipingScenes scene) {
        if (canvasManager.activeUIPanel != null && canvasManager.activeUIPanel != canvasManager.standardUIPanel) {
            canvasManager.activeUIPanel.SetActive(false);
        }

        SwipingSceneManager sceneManager = null;
        swipingSceneManagers.TryGetValue(scene, out sceneManager);

        scrollTarget = sceneManager.GetGameObject();
        activeSwipingScene = scene;
      
        canvasManager.fadeOutGui();
        HardUnlockScrolling();

        Vector3 distance = Camera.main.transform.position - scrollTarget.transform.position;
        foreach(var kvp in swipingSceneManagers) {
            kvp.Value.Translate(distance.x);
        }
    }

    /// <summary>
    /// Only animator layer 0 is checked. Quest maps in ScaleUpAnimation are played to
    /// ScaleDownAnimation, and scope buttons in ScaleDownAnimation are played to ScaleUpAnimation.
    /// </summary>
    public void ResetQuestMaps() {
        int scaleUpAnimationState =  Animator.StringToHash("ScaleUpAnimation");
        int scaleDownAnimationState =  Animator.StringToHash("ScaleDownAnimation");
        foreach (var go in GameObject.FindGameObjectsWithTag("QuestMap")) {
            if (go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).shortNameHash == scaleUpAnimationState) {
                go.GetComponent<Animator>().Play(scaleDownAnimationState);
            }
        }

        foreach (var go in GameObject.FindGameObjectsWithTag("QuestScopeButton")) {
            if (go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).shortNameHash == scaleDownAnimationState) {
                go.GetComponent<Animator>().Play(scaleUpAnimationState);
            }
        }
    }


    /// <summary>
    /// The UI lock and the hard lock are separate flags, and drags and releases are ignored while
    /// either is set.
    /// </summary>
    public void UILockScrolling() {
        scrollingUILock = true;
    }

    public void UIUnlockScrolling() {
        scrollingUILock = false;
    }

    public void HardLockScrolling() {
        scrollingHardLock = true;
    }

    public void HardUnlockScrolling() {
        scrollingHardLock = false;
    }

    void OnMouseDown() {
            if (!scrollingMasterLoadingFinished) {
                return;
            }
        logger.Verbose("onMouseDown");
        lastPosition = Input.mousePosition;
        userIsDragging = true;
    }

    /// <summary>
    /// Dragging ends even when scrolling is locked, so Update goes on sliding toward any existing
    /// target.
    /// </summary>
    void OnMouseUp() {
        if (!scrollingMasterLoadingFinished) {
            return;
        }
        logger.Verbose("onMouseUp");
        userIsDragging = false;
        if (!scrollingHardLock && !scrollingUILock ) {
            CalculateNewScrollTarget();
        }
        lastPosition = Input.mousePosition;
    }

    void OnMouseDrag() {
        if(scrollingUILock || scrollingHardLock || 
            !scrollingMasterLoadingFinished) {
            return;
        }
        

        // lastPosition is updated on every call, so moves below 1 pixel are dropped rather than
        // added up.
        Vector3 delta = Input.mousePosition - lastPosition;
        lastPosition = Input.mousePosition;

        if(Mathf.Abs(delta.x) < 1) {
            return;
        }
        
        canvasManager.fadeOutGui();

        //Translate the master menu scene and its childs
        SwipingSceneManager centerSceneManager = null;
        swipingSceneManagers.TryGetValue(activeSwipingScene, out centerSceneManager);

        float deltaX = delta.x * MOUSESENSITIVITY;
        centerSceneManager.Translate(deltaX);
        
        float centerPosition = centerSceneManager.GetXPosition();

        foreach(var kvp in swipingSceneManagers) {
            // C# % keeps the sign of the dividend, so subtracting amountOfSwipingScenes gives 0
            // for the center scene and -1 down to -(N-1) for the others. With five scenes and
            // scene 0 active, scene 4 gets -1 and scene 1 gets -4.
            int direction = (int) kvp.Key - (int)activeSwipingScene - amountOfSwipingScenes;
            direction = direction % amountOfSwipingScenes;
            if (direction != 0 ) { 
                SwipingSceneManager curSceneManager = kvp.Value;
                curSceneManager.Translate(delta.x*MOUSESENSITIVITY);
                
                // Scenes with a direction below -N/2 are nearer on the right. If such a scene sits
                // left of the center, it is moved to center + (direction + N) * SCENEWIDTH; for
                // example, -4 becomes +1, which is 18 units right. The other scenes belong on the
                // left and are moved there if they drift right of the center.
                if (direction < -amountOfSwipingScenes / 2) {
                    if (curSceneManager.GetXPosition() - centerSceneManager.GetXPosition() < 0) {
                        direction += amountOfSwipingScenes;
                        curSceneManager.SetXPosition(centerPosition + (direction * SCENEWIDTH));
                    }
                } else if (curSceneManager.GetXPosition() - centerSceneManager.GetXPosition() > 0) {
                    curSceneManager.SetXPosition(centerPosition + (direction * SCENEWIDTH));
                }
            }
        }
    }

    /// <summary>
    /// Adding amountOfSwipingScenes before the modulo keeps the result non-negative: with five
    /// scenes, index 0 gives 4.
    /// </summary>
    private int GetLeftIndex(int index) {
        index = index + (amountOfSwipingScenes) - 1;
        index = index % amountOfSwipingScenes;

        return index;
    }

    /// <summary>
    /// The last index wraps around to 0.
    /// </summary>
    private int GetRightIndex(int index) {
        index = index + 1;
        index = index % amountOfSwipingScenes;

        return index;
    }

    /// <summary>
    /// Refreshes progress bars only in those of the Street, Lake and Mountain scenes whose UI scene
    /// is loaded. It then re-initialises the ProgressBoostScript components found under each bar.
    /// </summary>
    public void UpdateQuestScreens() {
        
        SwipingScenes[] questSceneList = {SwipingScenes.Street, SwipingScenes.Lake, SwipingScenes.Mountain}; 

        foreach(var questScene in questSceneList) {
            SwipingSceneManager sceneManager = null;
            swipingSceneManagers.TryGetValue(questScene, out sceneManager);

            if(sceneManager.uiScene != null) {

                QuestProgressBarScript script = sceneManager.uiScene.GetComponentInChildren<QuestProgressBarScript>();

                if(script != null) {
                    script.Init();

                    foreach (ProgressBoostScript progressBoostScript in script.gameObject.GetComponentsInChildren<ProgressBoostScript>()){
                        progressBoostScript.Init();
                    }

                }
            }
            
        }
    }
}
