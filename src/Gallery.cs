/*
 * Copies an image packed in the Android app's assets to the device gallery folder and opens it.
 * SaveAndOpenImage builds a jar URL into the package and starts a coroutine. The coroutine loads
 * that URL with WWW and writes the bytes under the gallery folder. If that fails, it writes to the
 * app's persistent data path instead, then opens whichever file it wrote.
 */
using System.Collections;
using UnityEngine;

public class Gallery : Singleton<Gallery> {

    public const string PURCHASE_IMAGE_PATH = "/DieWithGloryThanks.jpg";

    private const string DEFAULT_ANDROID_GALLERY_PATH = "/mnt/sdcard/DCIM";
    private const string DRADERO_ANDROID_GALLERY_PATH = "/mnt/sdcard/DCIM/DRADERO";

    public void SaveAndOpenImage(string path)
    {
        // path is appended as it is, so it must begin with a slash, as PURCHASE_IMAGE_PATH does.
        var from = "jar:file://" + Application.dataPath + "!/assets" + path;

        Debug.Log("SaveAndOpenImage " + from);

        StartCoroutine(SaveImageRoutine(from, path));
    }

    IEnumerator SaveImageRoutine(string fromPath, string imageName)
    {
        var galleryPath = DRADERO_ANDROID_GALLERY_PATH + imageName;
        var appPath = Application.persistentDataPath + imageName;

        WWW www = new WWW(fromPath);
        yield return www;

        var path = string.Empty;

        try
        {
            System.IO.Directory.CreateDirectory(DRADERO_ANDROID_GALLERY_PATH);
            path = galleryPath;
            System.IO.File.WriteAllBytes(galleryPath, www.bytes);
        }
        catch (System.Exception ex)
        {
            // If this fallback write also throws, the exception leaves the coroutine and nothing
            // is opened.
            path = appPath;
            Debug.LogError("Save Image error " + ex);
            System.IO.File.WriteAllBytes(appPath, www.bytes);
        }

        Debug.Log("Save Image to " + path);

        Application.OpenURL(path);
    }
}
