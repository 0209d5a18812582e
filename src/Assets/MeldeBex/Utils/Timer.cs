using System;
using System.Collections;
using UnityEngine;

namespace Assets.MeldeBex.Utils
{
    /// <summary>
    /// Coroutines for StartCoroutine that run an action later. Seconds are scaled game time, so
    /// they stop while Time.timeScale is 0.
    /// </summary>
    public static class Timer
    {
        public static IEnumerator Start(float seconds, Action done)
        {
            yield return new WaitForSeconds(seconds);
            done();
        }

        public static IEnumerator WaitEndOfFrame(int frames, Action done)
        {
            for (int i = 0; i < frames; i++)
            {
                yield return new WaitForEndOfFrame();
            }
            done();
        }

        public static IEnumerator WaitEndOfFrame(Action done)
        {
            return WaitEndOfFrame(1, done);
        }
    }
}
