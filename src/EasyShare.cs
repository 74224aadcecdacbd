/*
 * Shares text, links or a screenshot on Facebook or Twitter by calling static methods of an
 * Android Java class. An empty link picks the text-only method, any other the link method. For a
 * Facebook screenshot, message and link wait in static fields while a coroutine on the caller's
 * MonoBehaviour polls for the capture file, then sends it Base64-encoded; Twitter passes the file
 * path right after requesting the capture.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class EasyShare : MonoBehaviour {

    /// <summary>
    /// Java class whose static methods receive every share call.
    /// </summary>
    private static string fullClassName = "easyshare.android.socialshare.ShareActivity";

    /// <summary>
    /// Hold the Facebook screenshot share's text until finishFacebook reads them; a later call
    /// overwrites them.
    /// </summary>
    private static string message;
    private static string link;


    /// <summary>
    /// Shares the facebook text or image or text and image.
    /// Set withScreenshot true for sharing image.
    /// </summary>
    public static void shareOnFacebook(MonoBehaviour mono, string message="", string link="", bool withScreenshoot=false) {

        // Removes any earlier screenshot so the coroutine's wait sees only the new capture.
        string screenShotPath = Application.persistentDataPath + "/screenshot.png";
        System.IO.File.Delete(screenShotPath);

        AndroidJavaClass pluginClass = new AndroidJavaClass(fullClassName);

        if (withScreenshoot)
        {
            EasyShare.message = message;
            EasyShare.link = link;
            mono.StartCoroutine(finishFacebook());
        } else
        {
            if (link == string.Empty)   //Whether to share text Content Or Link
                pluginClass.CallStatic("FacebookTextSharingMethod", message);
            else
                pluginClass.CallStatic("FacebookLinkSharing", message, link);
        }
         
    }

    /// <summary>
    /// Shares the twitter text or image or text and image.
    /// Set withScreenshot true for sharing image.
    /// </summary>
    public static void shareOnTwitter(string massage="", string link="", bool withScreenshoot = false) {

        AndroidJavaClass pluginClass = new AndroidJavaClass(fullClassName);

        if (withScreenshoot)
        {

            Application.CaptureScreenshot("screenshot.png");
            string imagePath = Application.persistentDataPath + "/screenshot.png";
            pluginClass.CallStatic("TwitterImageSharing", imagePath, massage, link);
        }
        else
        {
            if (link == string.Empty)   //Whether to share text Content Or Link
                pluginClass.CallStatic("TwitterTextSharingMethod", massage);
            else
                pluginClass.CallStatic("TwitterLinkSharing", massage, link);
        }

         
    }

    static IEnumerator finishFacebook()
    {
        string filePath = Application.persistentDataPath + "/screenshot.png";
        AndroidJavaClass pluginClass = new AndroidJavaClass(fullClassName);

        Application.CaptureScreenshot("screenshot.png");

        // Polls once per frame until the capture file exists and has bytes.
        while (!System.IO.File.Exists(filePath) || System.IO.File.ReadAllBytes(filePath).Length == 0)
        {
            yield return null;
        }

        yield return new WaitForEndOfFrame();


        byte[] bytes = System.IO.File.ReadAllBytes (filePath);
        // The image goes to the plugin as a Base64 string rather than a path.
        String base64String = System.Convert.ToBase64String (bytes);


        pluginClass.CallStatic("FacebookImageSharing", base64String, message, link);  
    }

   

}
