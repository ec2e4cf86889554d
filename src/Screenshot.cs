/*
 * Captures the screen as a PNG, saves it in persistent storage under a timestamp name and, outside
 * the editor, opens the Android share sheet with the image and a fixed message. The share button
 * image is hidden while this runs and shown again afterwards. isProcessing keeps a second capture
 * from starting while one is in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

public class Screenshot : MonoBehaviour
{

    bool isProcessing;

    public Image buttonSahre;

    public string msgString;

     

    public void shareScreenshot()
    {
        buttonSahre.enabled = false;
        if (!isProcessing)
        {
            StartCoroutine(captureScreenshot());
        }
    }

    public IEnumerator captureScreenshot()
    {
        isProcessing = true;

        // ReadPixels needs the finished frame, so the capture waits for the end of rendering.
        yield return new WaitForEndOfFrame();

        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height),0,0);
        screenTexture.Apply();



        byte[] dataToSave = screenTexture.EncodeToPNG();
        // The PNG bytes are already encoded, so the texture can be released before the file is
        // written.
        Destroy(screenTexture);
        // Names have one-second resolution, so two captures in the same second write to the same
        // file.
        string destination = Path.Combine(Application.persistentDataPath,System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        File.WriteAllBytes(destination, dataToSave);



        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            // Attaches a fixed promotional text alongside the image.
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Download our games\n\nhttps://play.google.com/store/apps/developer?id=Example+Developer");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            currentActivity.Call("startActivity", intentObject);

        }

        // Resets both flags, so the button can start another capture.
        isProcessing = false;
        buttonSahre.enabled = true;


    }
}
