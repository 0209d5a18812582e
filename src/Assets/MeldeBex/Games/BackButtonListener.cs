/*
 * Returns from a running sub-game to the scrolling manager when Space is released, Escape is
 * pressed, or the app is paused without an intended navigation away. StopGame runs its body at
 * most once per instance, guarded by alreadyStoppedGame. It disposes the sub-game loader if one is
 * assigned, stops the game-duration measurement, tells the debrief loader the game ended early,
 * then loads the scrolling manager.
 */
using Assets.MeldeBex.Games.Timers;
using Assets.MeldeBex.Request;
using Utils;
using UnityEngine;

namespace Assets.MeldeBex.Games {

    class BackButtonListener : MonoBehaviour {

        public ScrollingMasterLoader scrollingMasterLoader;
        private bool alreadyStoppedGame;
        private static Logger logger = new Logger(typeof(BackButtonListener));
        public SubGameLoaderScript subGameLoaderScript;

        private void Start() {
            logger.Debug("QuestionWasAnswered");
            alreadyStoppedGame = false;
        }

        void Update() {
            if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape)) {
                StopGame();
            }
        }

        private void StopGame() {
            if (!alreadyStoppedGame) {
                alreadyStoppedGame = true;
                logger.Debug("Going Back to Scrolling Manager.");

                if (subGameLoaderScript != null) {
                    subGameLoaderScript.Dispose();
                }
                MeasureGameAndBrandDuration.StopGameDuration();
                DebriefScreenLoader.StoppedSubGameBeforeEnd();
                scrollingMasterLoader.LoadScrollingManager();
            }
        }

        /// <summary>
        /// Only a pause (true) can stop the game, and only when the object tagged
        /// ImmortalMonobehaviour reports it is not navigating away; resuming does nothing here.
        /// </summary>
        private void OnApplicationPause(bool pause) {
            if (pause && !GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().isNavigatingAway) {
                StopGame();
            }
        }
    }
}
