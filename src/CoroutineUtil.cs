/*
 * Coroutine that waits a given number of unscaled seconds, one frame per step, ignoring
 * Time.timeScale.
 */
using System.Collections;
using UnityEngine;

 public static class CoroutineUtil
    {
        public static IEnumerator WaitForRealSeconds(float time)
        {
            float start = Time.realtimeSinceStartup;
            // A zero or negative time ends the loop at once without yielding a frame.
            while (Time.realtimeSinceStartup < start + time)
            {
                yield return null;
            }
        }
    }
