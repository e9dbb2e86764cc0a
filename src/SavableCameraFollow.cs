/*
 * Adds nothing to CameraFollow; as a separate component type it behaves identically.
 */
using UnityEngine;

public class SavableCameraFollow : CameraFollow
{

}
