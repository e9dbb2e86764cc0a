/*
 * Converts an edge collider's local points into world-space path points in Awake. It also toggles
 * collisions between a given object and the BoxCollider2D obstacles among its children.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChasePath : MonoBehaviour
{
    public EdgeCollider2D collider;
    public List<Vector2> path;
    private Collider2D[] colliders;

    private void Awake()
    {
        // Points are shifted only by the collider transform's position; that transform's rotation
        // and scale are not applied.
        var basePoint = collider.transform.position.xy();

        path = new List<Vector2>();
        for (int i = 0; i < collider.points.Length; i++)
        {
            path.Add(basePoint + collider.points[i]);
        }

        colliders = GetComponentsInChildren<BoxCollider2D>();
    }

    public void SetObstaclesActive(bool active, GameObject forObject)
    {
        // Stays null until Awake has run, so a call before then does nothing.
        if (colliders != null)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                colliders[i].IgnoreCollision(forObject, !active);
            }
        }
    }
}
