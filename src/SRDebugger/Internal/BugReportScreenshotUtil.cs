/*
 * Coroutine that captures the whole screen as PNG bytes into the shared ScreenshotData field,
 * replacing any earlier capture after a warning.
 */
using System.Collections;
using UnityEngine;

namespace SRDebugger.Internal
{
    public class BugReportScreenshotUtil
    {
        public static byte[] ScreenshotData;

        public static IEnumerator ScreenshotCaptureCo()
        {
            if (ScreenshotData != null)
            {
                Debug.LogWarning("[SRDebugger] Warning, overriding existing screenshot data.");
            }

            // ReadPixels must run after the frame has rendered, so the coroutine waits for the end
            // of frame first.
            yield return new WaitForEndOfFrame();


            var tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            tex.Apply();

            ScreenshotData = tex.EncodeToPNG();
            Object.Destroy(tex);
        }
    }
}
