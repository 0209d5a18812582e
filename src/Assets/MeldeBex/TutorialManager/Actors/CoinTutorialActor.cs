/*
 * Drives the coin tutorial's side effects as its step advances: scrolling while the UI is touched
 * at step 3, and particles plus a sound at step 1. Creating it ends the navigation tutorial if
 * that tutorial has started.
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
    class CoinTutorialActor : TutorialActor
    {
        private bool particlesPlayed;

        public CoinTutorialActor(int initialTutorialStep) : base(initialTutorialStep)
        {
            type = TutorialType.CoinTutorial;
            TutorialMaster.DestroyAndFinishTutorialIfStarted(TutorialType.NavigationTutorial);
        }

        /// <summary>
        /// Steps other than 1 and 3 do nothing here.
        /// </summary>
        public override void OnIncreaseStep(int newStep)
        {
            switch (newStep)
            {
                case 3:
                    CanvasManager.EnableScrollingWhenUIisTouched = true;
                    break;
                case 1:
                    // Deferred to the end of the current frame on the immortal host object.
                    ImmortalMonoBehaviour.GetGameObject().GetComponent<MonoBehaviour>().StartCoroutine(
                        Timer.WaitEndOfFrame(() =>
                        {
                            // GetComponentsInChildren with true also returns inactive children.
                            // Index 0 requires at least one ParticleSystem under an active
                            // CoinTutorialContainer, which GameObject.Find must be able to locate.
                            ParticleSystem particles =
                                GameObject.Find("CoinTutorialContainer")
                                    .GetComponentsInChildren<ParticleSystem>(true)[0];
                            particles.Play();
                            GameObject.FindGameObjectWithTag("FullScreenCanvases").GetComponent<SoundSystem>().PlaySoundEffect("lottery_prize");
                        }));
                    break;
            }
        }
    }
}
