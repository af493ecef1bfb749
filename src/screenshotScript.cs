/*
 * Saves a PNG of the screen to the app's persistent data folder and follows up on it.
 * TakeScreenShot names the file from the current time to the second, then starts coroutines. One
 * captures at the end of the frame, one registers the image with the Android gallery once the file
 * exists, and one loads the saved file back as a preview object's main texture. The written path
 * is kept in latestScreenshotPath, which getLatestDataPath returns as a file URL, until
 * deleteTmpScreenshot removes the file.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class screenshotScript : MonoBehaviour
{
	private GameObject tgtObj;
	private bool isRegister;
	
	private string dataPath;
	private string fileName;

    private string latestScreenshotPath = string.Empty;

	public string getLatestDataPath() {
		if (latestScreenshotPath == string.Empty) {
			return string.Empty;
		}
		
		// Backslashes are turned into forward slashes so the result is a valid file URL.
		return "file://" + latestScreenshotPath.Replace("\\","/");
	}

    public void TakeScreenShot(bool isRegisterToMedia, GameObject previewTarget) {

		// Cleared first, so getLatestDataPath returns empty until the new capture has been
		// written.
		latestScreenshotPath = string.Empty;
		
        DateTime now = DateTime.Now;

        // Two captures within the same second get the same name, and the later file replaces the
        // earlier one.
        fileName = "screenshot_" + now.ToString("yyyyMMddHHmmss");
        dataPath = Application.persistentDataPath + "/" + fileName + ".png";

		tgtObj = previewTarget;
		isRegister = isRegisterToMedia;

        StartCoroutine("_TakeScreenShot");

		if (isRegister) {

			StartCoroutine (WaitUntilFinishedWriting (() => {
				registerGallery (fileName, dataPath);
			}));
		}

		if (tgtObj != null) {

			StartCoroutine("_getLatestScreenShotAsTexture");		
		}
    }

    private IEnumerator _TakeScreenShot()
    {
        // ReadPixels needs the finished frame, so the capture waits for the end of the frame.
        yield return new WaitForEndOfFrame();

        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
        tex.Apply();
        byte[] encsc = tex.EncodeToPNG();
        Destroy(tex);

        Debug.Log("datapath : " + dataPath); 
        File.WriteAllBytes(dataPath, encsc);
		latestScreenshotPath = dataPath;

        Debug.Log("captured");
        yield return true;
    }

    bool registerGallery(string title, string path)
    {
        bool result = false;
        if(Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject aob = new AndroidJavaObject("net.quadato.screenshot.AddGallery");
            // Calls a static Java method through JNI with the title and the path; on other
            // platforms nothing is called and false is returned.
            result = aob.CallStatic<bool>("RegisterImage", new string[] { title, path });
            Debug.Log("register image: " + result);
            aob.Dispose();
        }
        return result;
    }
    
	IEnumerator WaitUntilFinishedWriting (System.Action callback) {
        // Polls once per frame until a file exists at dataPath, then runs the callback.
        while ( !File.Exists(dataPath) ) {
    		yield return null;
		}
		Debug.Log (">>>> Temporary Screenshot have been Written.");
		callback();
	}

	void compRegisterImage(string errorStr) {

		Debug.Log (errorStr);
	}

	private IEnumerator _getLatestScreenShotAsTexture() {
		
		yield return new WaitForEndOfFrame();
		
		// Loads the saved PNG from latestScreenshotPath through a file URL and assigns it as the
		// main texture of the preview object.
		WWW www = new WWW("file://" + latestScreenshotPath.Replace("\\","/"));
		yield return www;

		tgtObj.renderer.material.mainTexture = www.texture;

		www.Dispose ();
	}
public void deleteTmpScreenshot() {

	// Removes the temporary capture; the copy registered in the gallery stays.
	if (latestScreenshotPath != string.Empty && File.Exists(latestScreenshotPath)) {
		File.Delete(latestScreenshotPath);
	}
	latestScreenshotPath = string.Empty;
}
}
