/*
 * Turns 2D box colliders into world-space rectangles for level and camera limits. Level bounds
 * come from every LevelBoundsMarker if any exist, and otherwise from the object named LevelBounds.
 * Camera strict and desired bounds each prefer the matching object on a CameraBounds component,
 * then an object named CameraLevelBounds, and otherwise fall back to the level bounds.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Runtime.Remoting;

public static class LevelBoundsHelper
{
    public static List<Rect> GetLevelBounds()
    {
        var hackMarkers = GameObject.FindObjectsOfType<LevelBoundsMarker>();

        if (hackMarkers.Length > 0)
        {
            // Each marker adds one rect, so the level area can be a union of several boxes.
            return hackMarkers.Select(m => m.GetComponent<BoxCollider2D>()).Select(ColliderToBounds).ToList();
        }
            
        return new List<Rect>{ColliderToBounds(GameObject.Find("LevelBounds").GetComponent<BoxCollider2D>())};
    }

    static Rect ColliderToBounds(BoxCollider2D c)
    {
        // The min corner is center minus extents and the size is twice the extents. For example,
        // center (4,2) with extents (3,1) gives a rect at (1,1) sized 6 by 2.
        return new Rect(c.bounds.center - c.bounds.extents, 2 * c.bounds.extents);
    }

    public static List<Rect> GetCameraStrictBounds()
    {
        GameObject strictBoundsObject = null;
        
        var cameraBounds = GameObject.FindObjectOfType<CameraBounds>();

        if (cameraBounds != null)
        {
            strictBoundsObject = cameraBounds.strictBounds;
        }

        // A CameraBounds component whose strict object is unassigned also falls through to the
        // named object.
        if (strictBoundsObject == null)
        {
            strictBoundsObject = GameObject.Find("CameraLevelBounds");
        }

        if (strictBoundsObject != null)
        {
            return new List<Rect>{ColliderToBounds(strictBoundsObject.GetComponent<BoxCollider2D>())};
        }

        // Without any camera bounds object, the camera is limited by the level rects, which may be
        // several.
        return GetLevelBounds();
    }

    public static List<Rect> GetCameraDesiredBounds()
    {
        GameObject desiredBoundsObject = null;
        
        var cameraBounds = GameObject.FindObjectOfType<CameraBounds>();

        if (cameraBounds != null)
        {
            desiredBoundsObject = cameraBounds.desiredBounds;
        }

        if (desiredBoundsObject == null)
        {
            desiredBoundsObject = GameObject.Find("CameraLevelBounds");
        }

        if (desiredBoundsObject != null)
        {
            return new List<Rect>{ColliderToBounds(desiredBoundsObject.GetComponent<BoxCollider2D>())};
        }

        return GetLevelBounds();
    }
}
