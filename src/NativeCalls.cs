using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// "__Internal" binds to code linked natively into the app, as on iOS builds.
/// </summary>
public class NativeCalls
{
    //  Save image to gallery
    [DllImport ("__Internal")]
    extern public static float  _ImageWriteToAlbum(string str);   
}
