/*
 * Marks an object as able to ride a moving platform; MovingPlatform sets onPlatform when it
 * attaches or detaches it.
 */
using UnityEngine;

public class MovingPlatformObject : MonoBehaviour
{
    [HideInInspector]
    public bool onPlatform;
}
