/*
 * Saves the current screen to a file at the path Screenshot.
 */
using UnityEngine;

public class Screenshot : MonoBehaviour
{
    public void TakeScreenshot()
    {
        ScreenCapture.CaptureScreenshot("Screenshot");
    }
}
