/*
 * Drives one tutorial's step panels from the step held by TutorialMaster. On enable it destroys
 * the tutorial when tutorials are hidden, finished, not allowed or of another type; otherwise it
 * advances TutorialMaster, hides every step panel and shows the panels at the current step index.
 * JumpToNextStep moves one step forward and destroys the tutorial after the last step, while the
 * background scene's PlaceElementsOverTutorialScript reorders elements around it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.MeldeBex.TutorialManager;
using Utils;
using Assets.MeldeBex.Utils;

public class TutorialPanelController : MonoBehaviour {

    public GameObject backgroundScene; 
    /// <summary>
    /// Latch for JumpOnceToNextStepFromOutside; stays true until ResetJumpToNextStep clears it.
    /// </summary>
    private bool didJumpToNextStep = false;

    private static Logger logger = new Logger(typeof(TutorialPanelController));

    public TutorialType tutorialType;

    [Serializable]
    public struct Panel {
        /// <summary>
        /// Index i of the step arrays holds the objects for tutorial step i; null entries are
        /// skipped.
        /// </summary>
        public GameObject[] panelsOfThisStep;
        public void SetActive(bool active) {
            foreach (var panel in panelsOfThisStep) {
                if (panel != null) {
                    panel.SetActive(active);
                }
            }

        }

        public void BringToFront() {
            foreach (var panel in panelsOfThisStep) {
                if (panel != null) {
                    panel.transform.SetAsLastSibling();
                }
            }

        }
    }

    public Panel[] stepPanelsToActivate;
    public Panel[] stepPanelsToBringToFront;

    void OnEnable() {
        if (Config.HideTutorial() || TutorialMaster.IsTutorialFinishedOrNotAllowed(tutorialType)) {
            // The tutorial root is the parent object, so the whole tutorial, not just this panel,
            // is removed.
            Destroy(transform.parent.gameObject);
            return;
        }

        

        var tm = TutorialMaster.getInstance();
        logger.Debug("tm.GetCurrentTutorialType(): "  + tm.GetCurrentTutorialType() + ", tutorialType: " + tutorialType);
        if (tm.GetCurrentTutorialType() != tutorialType) {
            Destroy(transform.parent.gameObject);
            return;
        }

        // switch to next tutorial
        tm.ActivateNextTutorial();

        this.DisableAllPanels();

        // Re-checked after ActivateNextTutorial so a tutorial that call leaves finished or not
        // allowed is removed before any panel is shown.
        if (TutorialMaster.IsTutorialFinishedOrNotAllowed(tutorialType)) {
            // remove the tutorial
            Destroy(gameObject.transform.parent.gameObject);
            return;
        }

        int step = tm.GetCurrentTutorialStep();
       
        // activate step
        if (step < stepPanelsToActivate.Length) {
            stepPanelsToActivate[step].SetActive(true);
        }

        if (step < stepPanelsToBringToFront.Length) {
            stepPanelsToBringToFront[step].BringToFront();
        }
    }

    private void DisableAllPanels() {
        foreach (var panel in stepPanelsToActivate) {
            panel.SetActive(false);
        }
    }

    private int GetCurrentStep() {
        return TutorialMaster.getInstance().GetCurrentTutorialStep();
    }

    public void JumpToNextStep() {
        if (TutorialMaster.getInstance().GetCurrentTutorialType() != tutorialType)
            return;

        this.DisableAllPanels();
        // Example: at step 2 with three step panels, nextStep is 3, which is not less than 3, so
        // the tutorial is destroyed instead of showing a panel.
        int nextStep = GetCurrentStep() + 1;

        TutorialMaster.getInstance().IncreaseTutorialStep(tutorialType, nextStep, stepPanelsToActivate.Length);

        if (nextStep < stepPanelsToActivate.Length) {
            var nextPanel = stepPanelsToActivate[nextStep];
            nextPanel.SetActive(true);
            if (nextStep < stepPanelsToBringToFront.Length) {
                stepPanelsToBringToFront[nextStep].BringToFront();
            }
        } else {
            DestroyTutorial();
        }

    }

    public void BringTutorialToFront() {
        this.gameObject.transform.parent.gameObject.transform.SetAsLastSibling();
    }


    public void SendTutorialToBack() {
        this.gameObject.transform.parent.gameObject.transform.SetAsFirstSibling();
    }

    /// <summary>
    /// Advances at most once until ResetJumpToNextStep is called, so repeated external triggers
    /// move only one step.
    /// </summary>
    public void JumpOnceToNextStepFromOutside() {
        if (didJumpToNextStep)
            return;

        JumpToNextStep();
        didJumpToNextStep = true;
    }

    public void ResetJumpToNextStep () {
        didJumpToNextStep = false;
    }

    /// <summary>
    /// Elements are sent back before the root object is destroyed.
    /// </summary>
    public void DestroyTutorial() {
        PlaceElementsUnderTutorial();
        Destroy(this.gameObject.transform.parent.gameObject);
    }

    public bool PlaceElementsOverTutorial() {
        if (backgroundScene != null) {
            if (backgroundScene.GetComponent<PlaceElementsOverTutorialScript>() != null) {
                backgroundScene.GetComponent<PlaceElementsOverTutorialScript>().BringElementsToFront();
            }
            // Returns true whenever a background scene is set, even if it has no
            // PlaceElementsOverTutorialScript to bring forward.
            return true;
        }

        return false;
    }

    public void PlaceElementsUnderTutorial() {
        if (backgroundScene != null && backgroundScene.GetComponent<PlaceElementsOverTutorialScript>() != null) {
            backgroundScene.GetComponent<PlaceElementsOverTutorialScript>().SendElementsToBack();
        }
    }

    /// <summary>
    /// Also runs when the object is destroyed, so elements brought over the tutorial are sent back
    /// whenever it goes away.
    /// </summary>
    void OnDisable() {
        PlaceElementsUnderTutorial();
    }
}
