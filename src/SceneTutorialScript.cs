/*
 * Names the tutorial scene and tutorial type that LoadTutorialFromGuiScript loads.
 */
using UnityEngine;

public class SceneTutorialScript : MonoBehaviour
{

    public string tutorialSceneName;

    public TutorialType tutorialName;
}
