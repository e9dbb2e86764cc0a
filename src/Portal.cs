/*
 * Moves the viking to destinationPoint when he enters this trigger, keeping his offset from the
 * portal, then forces the camera to realign.
 */
using UnityEngine;

/// <summary>
/// Телепортирует игровой объект к новой точке трансляции при вхождении в коллайдер телепорта.
/// </summary>
public class Portal : MonoBehaviour
{
    const float DISTANCE_TO_DESTINATION = 2.0F;

    /// <summary>
    /// Новая точка процедуры трансляции.
    /// </summary>
    public GameObject destinationPoint;
    GameObject targetObject;
    public CameraFollow cam;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == SceneManager.viking && !IsTargetTeleportedAlready(other.gameObject))
        {
            targetObject = other.gameObject;
            Teleport();
        }
    }

    void Teleport()
    {
        // Example: portal at (10,0), viking at (9,0), destination at (50,0); the offset is (1,0)
        // and he lands at (49,0), on the same side as before.
        Vector3 offset = this.transform.position - targetObject.transform.position;

        targetObject.transform.position = destinationPoint.transform.position - offset;
        cam.ForceAlign();
        targetObject = null;
    }

    bool IsTargetTeleportedAlready(GameObject objectToTeleport)
    {
        // Anything within 2 units of the destination counts as already moved, which keeps a portal
        // near the destination from sending him back.
        return Vector2.Distance(destinationPoint.transform.position, objectToTeleport.transform.position) < DISTANCE_TO_DESTINATION;
    }
}
