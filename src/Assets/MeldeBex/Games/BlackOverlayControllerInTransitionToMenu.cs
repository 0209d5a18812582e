/*
 * Keeps this overlay alive through a scene load with DontDestroyOnLoad, then destroys its game
 * object once Timer.WaitEndOfFrame(6, ...) completes.
 */
using Assets.MeldeBex.Utils;
using UnityEngine;

namespace Assets.MeldeBex.Games {
    class BlackOverlayControllerInTransitionToMenu : MonoBehaviour {

        private void Start() {
            DontDestroyOnLoad(this);
            StartCoroutine(Timer.WaitEndOfFrame(
                6,
                delegate () {
                    Destroy(gameObject);
                }));
        }
    }
}
