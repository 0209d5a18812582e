/*
 * Shows or hides the lottery tutorial panel according to its step, and ends the tutorial at step 4
 * for registered players or at step 5.
 */
using System;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Utils;
using UnityEngine;
using UnityEngine.Events;
using Object = System.Object;

namespace Assets.MeldeBex.TutorialManager.Actors
{
    class LotteryTutorialActor : TutorialActor
    {
        private bool mouseDownPressed;

        public LotteryTutorialActor(int initialTutorialStep) : base(initialTutorialStep)
        {
            type = TutorialType.LotteryTutorial;
            // type must already be set, because the initial step goes through the same handling as
            // later increases.
            OnIncreaseStep(initialTutorialStep);
        }

        public override void OnIncreaseStep(int newStep)
        {

            switch (newStep)
            {
                // Steps 2 and 3 send the panel behind the content; steps 0, 1 and any step above 5
                // fall to default and bring it back to the front.
                case 2:
                case 3:
                    TutorialMaster.SendTutorialToBack(type);
                    break;
                case 4:
                    // Non-anonymous players skip the rest. The tutorial type is advanced and the
                    // lottery tutorial is finished right away, and the queued end-of-frame block
                    // then restores the standard UI and re-enables its buttons. Anonymous players
                    // just see the panel brought to the front.
                    if (!ApplicationHandler.GetJalvariaApplication().player.anonymous)
                    {                    
                        ImmortalMonoBehaviour.GetGameObject()
                            .GetComponent<ImmortalMonoBehaviour>().StartCoroutine(Timer.WaitEndOfFrame(() =>
                            {
                                CanvasManager.ReturnToStandardUI();
                                StandardUIManager standardUiManager = GameObject.FindGameObjectWithTag("StandardUI").GetComponent<StandardUIManager>();
                                standardUiManager.SetButtonsActive(true);
                            }));     
                        TutorialMaster.getInstance()
                        .IncreaseTutorialType(type);
                        TutorialMaster.DestroyAndFinishTutorialIfStarted(TutorialType.LotteryTutorial);
                    }
                    else
                    {
                        TutorialMaster.BringTutorialToFront(type);
                    }
                    break;
                case 5:
                    TutorialMaster.DestroyAndFinishTutorialIfStarted(TutorialType.LotteryTutorial);
                    break;
                default:
                    TutorialMaster.BringTutorialToFront(type);
                    break;
            }
        }
    }
}
