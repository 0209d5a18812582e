/*
 * Loads a tutorial scene additively for the SceneTutorialScript on the same object, unless Config
 * hides tutorials or that tutorial is finished or not allowed. Loading runs as a coroutine on the
 * ImmortalMonobehaviour-tagged object, and once it finishes the loaded tutorial's root is moved
 * under this object.
 */
using System.Collections;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Utils;
using UnityEngine;

public class LoadTutorialFromGuiScript : MonoBehaviour
{
    static Logger logger = new Logger(typeof(LoadTutorialFromGuiScript));

    public void LoadTutorial()
    {
        logger.Debug("enabled LoadTutorialScript");
        LoadTutorialScene();
    }

    public void LoadTutorialScene()
    {
        if (Config.HideTutorial())
        {
            return;
        }

        SceneTutorialScript sceneTutorialScript = GetComponent<SceneTutorialScript>();

        if(sceneTutorialScript != null)
        {
            logger.Debug(sceneTutorialScript.tutorialName.ToString());

            if (Assets.MeldeBex.TutorialManager.TutorialMaster.IsTutorialFinishedOrNotAllowed(sceneTutorialScript.tutorialName))
            {
                logger.Debug("WasTutorialShown");
                return;
            }
            logger.Debug("started loading tutorial scene");
            logger.Debug(sceneTutorialScript.tutorialSceneName);

            var immortalMonobehaviour = GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>();
            // Started on another object's MonoBehaviour, so the coroutine is not tied to this
            // component's lifetime.
            immortalMonobehaviour.StartCoroutine(AsyncLoadTutorialScene(GetComponent<SceneTutorialScript>().tutorialSceneName));
        }
        else
        {
            logger.Debug("couldnt find scene tutorial script");
        }
    }

    IEnumerator AsyncLoadTutorialScene(string sceneName)
    {
        // Load Tutorial Additive
        AsyncOperation async = Application.LoadLevelAdditiveAsync(sceneName);

        yield return async;

        logger.Debug("finished loading tutorial");

        // Takes the parent of the Tutorial-tagged object and reparents it under this transform,
        // keeping its local layout.
        GameObject.FindGameObjectWithTag("Tutorial").transform.parent.transform.SetParent(transform, false);
    }
}
