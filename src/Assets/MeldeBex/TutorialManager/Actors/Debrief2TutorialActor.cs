/*
 * Same pattern as the first debrief actor: it marks the second debrief tutorial finished at end of
 * frame after creation. On reaching step 3 it loads the scrolling loader scene at end of frame.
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
    class Debrief2TutorialActor : TutorialActor
    {
        public Debrief2TutorialActor(int initialTutorialStep) : base(initialTutorialStep)
        {
            type = TutorialType.Debrief2Tutorial;
            ImmortalMonoBehaviour.GetGameObject().GetComponent<MonoBehaviour>().StartCoroutine(Timer.WaitEndOfFrame(() =>
                {
                    TutorialMaster.FinishTutorial(TutorialType.Debrief2Tutorial);
                }));
        }

        /// <summary>
        /// Only step 3 acts; all other steps are ignored.
        /// </summary>
        public override void OnIncreaseStep(int newStep)
        {
            if (newStep == 3)
            {
                ImmortalMonoBehaviour.GetGameObject().GetComponent<MonoBehaviour>().StartCoroutine(Timer.WaitEndOfFrame(() =>
                {
                    UnityEngine.Application.LoadLevel("ScrollingMasterLoaderScene");
                }));
            }
        }
    }
}
