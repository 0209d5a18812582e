/*
 * Closes the third shop tutorial on its first step increase, then restores the standard UI.
 */
using System;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Utils;
using UnityEngine;
using UnityEngine.Events;
using Object = System.Object;

namespace Assets.MeldeBex.TutorialManager.Actors
{
    class Shop3TutorialActor : TutorialActor
    {
        public Shop3TutorialActor(int initialTutorialStep) : base(initialTutorialStep)
        {
            type = TutorialType.ShopTutorial3;
        }

        private static Logger logger = new Logger(typeof(Shop3TutorialActor));

        /// <summary>
        /// Reacts to any step value: it destroys the panel at once and schedules the UI restore and
        /// button re-enable through Timer.WaitEndOfFrame with a count of 5.
        /// </summary>
        public override void OnIncreaseStep(int newStep)
        {
            TutorialMaster.DestroyTutorialPanelController(type);
            ImmortalMonoBehaviour.GetGameObject().GetComponent<ImmortalMonoBehaviour>().StartCoroutine(Timer.WaitEndOfFrame(5, delegate
            {             
                CanvasManager.ReturnToStandardUI();
                StandardUIManager standardUiManager = GameObject.FindGameObjectWithTag("StandardUI").GetComponent<StandardUIManager>();
                standardUiManager.SetButtonsActive(true);
            }));     
        }
    }
}
