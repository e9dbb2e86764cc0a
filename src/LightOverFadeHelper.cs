/*
 * Moves an object's image (its child ImageMarker, or the object itself) to the TalkingCharacter
 * layer, and later restores its earlier layer, which a static map keeps per object.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LightOverFadeHelper {

    static Dictionary<GameObject, int> defaultLayers = new Dictionary<GameObject, int>();

    static GameObject ImageOfObject(GameObject obj)
    {
        var image = obj.GetComponentInChildren<ImageMarker>();

        return image ? image.gameObject : obj;
    }

	public static void LightOverFade(GameObject obj)
    {
        defaultLayers[obj] = ImageOfObject(obj).layer;
        ImageOfObject(obj).layer = LayerMask.NameToLayer("TalkingCharacter");
    }

    public static void CancelLightOverFade(GameObject obj)
    {
        // This looks up the layer stored by LightOverFade for the same object, so the two calls
        // must come in that order.
        ImageOfObject(obj).layer = defaultLayers[obj];
    }
}
