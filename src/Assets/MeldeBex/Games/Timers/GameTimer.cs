/*
 * Counts down the game time each frame and drives the timer bar's "_PartDrawn" shader value from
 * it. When time runs out it calls the callback passed to StartTimer once, stops and deactivates
 * its own GameObject. StopTimer freezes the bar without a callback.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Timers
{
    public class GameTimer : MonoBehaviour
    {
        private bool isTimerStarted;
        private float remainingTime;
        private Material timerBarMaterial;
        private float totalTime;
        private SpriteRenderer timerBarBackgroundSpriteRenderer;
        private SpriteRenderer timerBarSpriteRenderer;
        private SpriteRenderer clockSpriteRenderer;
        private TimerFinishedCallbackInterface timerFinishedCallbackInterface;
        // something like 0.044 would be perfect, but i think it doesnt looks that well.
        // 0.095 would be without margin at the bottom. 
        // 0.094339624 is 1/16th less than before, this is a 1/16th at the top more at the moment
        private readonly float timerEmptySpaceHeightAtBottom = 0.094339624f;

        internal void ShowTimer(bool isShown)
        {
            timerBarSpriteRenderer.enabled = isShown;
            timerBarBackgroundSpriteRenderer.enabled = isShown;
            clockSpriteRenderer.enabled = isShown;
        }

        void Awake()
        {
            isTimerStarted = false;
            // Expects child 0 to hold the background sprite and its child 0 the bar.
            // GetComponentsInChildren includes the bar itself, so index 1 is the first sprite
            // below it, taken as the clock.
            var timerBar = transform.GetChild(0).GetChild(0);
            timerBarMaterial = timerBar.GetComponent<SpriteRenderer>().material;
            timerBarMaterial.SetFloat("_PartDrawn", 1f);
            timerBarSpriteRenderer = timerBar.GetComponent<SpriteRenderer>();
            timerBarBackgroundSpriteRenderer = timerBar.transform.parent.GetComponent<SpriteRenderer>();
            clockSpriteRenderer = timerBar.transform.GetComponentsInChildren<SpriteRenderer>()[1];
        }

        /// <summary>
        /// Restarts from the full duration and shows all three sprites.
        /// </summary>
        internal void StartTimer(float gameDuration, TimerFinishedCallbackInterface timerFinishedCallbackInterface)
        {
            isTimerStarted = true;
            remainingTime = gameDuration;
            totalTime = gameDuration;

            timerBarSpriteRenderer.enabled = true;
            timerBarBackgroundSpriteRenderer.enabled = true;
            clockSpriteRenderer.enabled = true;
            this.timerFinishedCallbackInterface = timerFinishedCallbackInterface;
        }

        internal void StopTimer()
        {
            isTimerStarted = false;
        }

        void Update()
        {
            if (isTimerStarted)
            {

                remainingTime -= Time.deltaTime;
                // With e = 0.0943 the value is remaining / (total * 1.0943) + e. For a 10-second
                // game, it is about 1.008 at the start, 0.551 at 5 seconds and 0.0943 at zero,
                // leaving the bottom margin undrawn.
                timerBarMaterial.SetFloat("_PartDrawn", remainingTime / (totalTime * (1 + timerEmptySpaceHeightAtBottom)) + timerEmptySpaceHeightAtBottom);
                if (remainingTime <= 0f)
                {
                    // The callback runs before the timer deactivates itself.
                    timerFinishedCallbackInterface.TimerFinished();
                    isTimerStarted = false;
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
