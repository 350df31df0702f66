using System.Collections;
using System.IO;
using UnityEngine;

public class CaptureScreenShot : MonoBehaviour
{
    public static RenderTexture currentRT = null;
    public GoogleAdCall adsScript;
    private bool isScreenShotSaved;


    #region MyRegion

    /// <summary>
    /// Points the main camera at a new render texture for one frame and keeps it in the static
    /// currentRT for SaveScereenShot to read later.
    /// </summary>
    public IEnumerator CaptureScreenshot()
    {
        // All the camera will be connected to the render texture and then will count toward the screenshot.
        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
        
        // Wait for some time. so that transition is done.
        yield return new WaitForSeconds(0.16f);
        // Connect the camera to the render texture.
        Camera.main.targetTexture = rt;
        // Wait for end of frame before capturing screenshot.
        yield return new WaitForEndOfFrame();
        // Remove the camera connection.

        Camera.main.targetTexture = null;
        // Each capture replaces the previous texture in currentRT, which is released.
        if (currentRT != null)
        {
            currentRT.Release();
        }
        currentRT = rt;
    }

    /// <summary>
    /// Encodes currentRT to PNG for Global.deathScreenShot and writes it to persistent storage;
    /// this happens at most once for each instance of this script.
    /// </summary>
    public IEnumerator SaveScereenShot()
    {
        // If no capture has been made yet, nothing is saved.
        if (currentRT == null)
        {
            yield break;
        }

        yield return new WaitForSeconds(0f);

        if (!isScreenShotSaved)
        {
            isScreenShotSaved = true;

            // ReadPixels reads from the active render texture, so it is set before reading and
            // cleared afterwards.
            RenderTexture.active = currentRT;
            Texture2D tex = new Texture2D(currentRT.width, currentRT.height, TextureFormat.RGB24, false);
            // Read screen contents into the texture
            tex.ReadPixels(new Rect(0, 0, currentRT.width, currentRT.height), 0, 0);
            tex.Apply();
            Global.screenImage = tex;
            byte[] screenshot = tex.EncodeToPNG();
            Global.deathScreenShot = new WWWForm();
            Global.deathScreenShot.AddBinaryData("image", screenshot, "InteractiveConsole.png");
            RenderTexture.active = null;

            File.WriteAllBytes(Application.persistentDataPath + "/Screenshot.png", screenshot);
        }
    }

    #endregion MyRegion
}
