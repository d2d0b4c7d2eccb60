/*
 * Waits a given number of seconds by polling Time.realtimeSinceStartup each frame, so
 * Time.timeScale has no effect.
 */
using System.Collections;
using UnityEngine;

public static class CoroutineUtil
{
    public static IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }
}
