/*
 * Marks the first debrief tutorial finished one frame end after the actor is created. When the
 * step reaches 2, it loads the scrolling loader scene, also at end of frame.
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
    class Debrief1TutorialActor : TutorialActor
    {
        public Debrief1TutorialActor(int initialTutorialStep) : base(initialTutorialStep)
        {
            type = TutorialType.Debrief1Tutorial;
            ImmortalMonoBehaviour.GetGameObject().GetComponent<MonoBehaviour>().StartCoroutine(Timer.WaitEndOfFrame(() =>
                {
                    TutorialMaster.FinishTutorial(TutorialType.Debrief1Tutorial);
                }));
        }

        /// <summary>
        /// Only step 2 acts; LoadLevel takes the scene by name, so that name must exist in the
        /// build.
        /// </summary>
        public override void OnIncreaseStep(int newStep)
        {
            if (newStep == 2)
            {
                ImmortalMonoBehaviour.GetGameObject().GetComponent<MonoBehaviour>().StartCoroutine(Timer.WaitEndOfFrame(() =>
                {
                    UnityEngine.Application.LoadLevel("ScrollingMasterLoaderScene");
                }));
            }
        }
    }
}
