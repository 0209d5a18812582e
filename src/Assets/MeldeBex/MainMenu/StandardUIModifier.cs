/*
 * Restyles the three standard-UI buttons while the panel this sits on is shown. Enabling
 * hard-locks scrolling and, after the end of the frame, applies OnEnabledTextures and per-button
 * visibility. Disabling unlocks scrolling and at once applies OnDisabledTextures, then restores
 * the buttons according to tutorial progress. Both paths leave the buttons alone until the shared
 * enable/disable counter passes 3. They also need a running application with a player, plus a
 * StandardUI-tagged object holding a StandardUIManager.
 */
using Assets.MeldeBex.Application;
using Assets.MeldeBex.TutorialManager;
using Assets.MeldeBex.Utils;
using UnityEngine;

namespace Assets.MeldeBex.MainMenu
{
    class StandardUIModifier : MonoBehaviour
    {

        /// <summary>
        /// Each array is indexed 0 left, 1 middle, 2 right and needs at least three entries; a null
        /// or empty name leaves that button's sprite unchanged.
        /// </summary>
        public string[] OnEnabledTextures = new string[3];
        public string[] OnDisabledTextures = new string[3];

        /// <summary>
        /// Visibility per button while this panel is shown; the middle and right entries only apply
        /// once the coin tutorial is done or tutorials are hidden.
        /// </summary>
        public bool[] isEnabled = new bool[3];

        /// <summary>
        /// Static, so it counts enable and disable events of every StandardUIModifier together, not
        /// per instance.
        /// </summary>
        static int howManyTimesHasBeenEnabledAndDisabled = 0;

        void OnEnable()
        {
            GameObject scrollingManager = GameObject.FindGameObjectWithTag("ScrollingManager");

            if (scrollingManager != null)
            {
                scrollingManager.GetComponent<ScrollingManager>().HardLockScrolling();
            }

            if (isReady())
            {
                StartCoroutine(Timer.WaitEndOfFrame(() =>
                {
                    // Turns off scrolling on UI touch while this panel is shown; OnDisable turns
                    // it back on only while the navigation tutorial is unfinished.
                    CanvasManager.EnableScrollingWhenUIisTouched = false;

                    var app = ApplicationHandler.GetJalvariaApplication();

                    if (app != null && app.player != null)
                    {
                        var standardUI = GameObject.FindGameObjectWithTag("StandardUI");

                        if (standardUI != null)
                        {
                            var standardUIManager = standardUI.GetComponent<StandardUIManager>();

                            if (standardUIManager != null)
                            {
                                ChangeButtons(standardUIManager, OnEnabledTextures);

                                standardUIManager.leftButton.SetActive(isEnabled[0]);

                                if (TutorialMaster.IsTutorialFinished(TutorialType.CoinTutorial)
                                    || Config.HideTutorial())
                                {
                                    standardUIManager.middleButton.SetActive(isEnabled[1]);
                                    standardUIManager.rightButton.SetActive(isEnabled[2]);
                                }
                            }
                        }
                    }
                }));
            }

            // Counted after the isReady check, so the first four events skip the button changes:
            // the first OnEnable sees 0, and the fifth event overall, seeing 4, is the first to
            // apply them.
            howManyTimesHasBeenEnabledAndDisabled++;
        }

        bool isReady()
        {
            return howManyTimesHasBeenEnabledAndDisabled > 3;
        }

        void OnDisable()
        {
            GameObject scrollingManager = GameObject.FindGameObjectWithTag("ScrollingManager");

            if (scrollingManager != null)
            {
                scrollingManager.GetComponent<ScrollingManager>().HardUnlockScrolling();
            }

            if (isReady())
            {
                var app = ApplicationHandler.GetJalvariaApplication();

                if (app != null && app.player != null)
                {

                    var standardUI = GameObject.FindGameObjectWithTag("StandardUI");

                    if (standardUI != null)
                    {
                        var standardUIManager = standardUI.GetComponent<StandardUIManager>();

                        if (standardUIManager != null)
                        {
                            ChangeButtons(standardUIManager, OnDisabledTextures);

                            // All buttons come back only once the navigation tutorial is finished
                            // or tutorials are hidden; otherwise the left button stays hidden.
                            if (TutorialMaster.IsTutorialFinished(TutorialType.NavigationTutorial) || Config.HideTutorial())
                            {
                                standardUIManager.SetButtonsActive(true);
                            }
                            else 
                            {
                                CanvasManager.EnableScrollingWhenUIisTouched = true;
                                standardUIManager.leftButton.SetActive(false);
                            }
                        }
                    }
                }
            }

            howManyTimesHasBeenEnabledAndDisabled++;
        }

        void ChangeButtons(StandardUIManager standardUIManager, string[] spriteNames)
        {
            ChangeButton(standardUIManager.leftButton.GetComponent<UnityEngine.UI.Image>(), spriteNames[0]);
            ChangeButton(standardUIManager.middleButton.GetComponent<UnityEngine.UI.Image>(), spriteNames[1]);
            ChangeButton(standardUIManager.rightButton.GetComponent<UnityEngine.UI.Image>(), spriteNames[2]);
        }

        void ChangeButton(UnityEngine.UI.Image image, string spriteName)
        {
            if (!string.IsNullOrEmpty(spriteName))
            {
                image.sprite = Resources.Load<Sprite>(spriteName);
            }
        }


    }
}
