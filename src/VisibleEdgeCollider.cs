/*
 * Draws each EdgeCollider2D on this object as gizmo lines in the Scene view, joining its points in
 * order through the full transform at z -10.
 */
using UnityEngine;

/// <summary>
/// Use this script to view EdgeCollider2D as Gizmos in Scene tab
/// </summary>
[RequireComponent(typeof(EdgeCollider2D))]
[ExecuteInEditMode]
public class VisibleEdgeCollider : VisibleCollider
{
    EdgeCollider2D[] edgeColliders;

    void OnEnable()
    {
        // Colliders are gathered again on each enable, so ones added while disabled are picked up
        // next time.
        edgeColliders = GetComponents<EdgeCollider2D>();
    }

    void OnDrawGizmos()
    {
        if (!enabled)
            return;

        Gizmos.color = color;

        // An edge with n points draws n-1 segments, and the line is not closed.
        foreach(var edgeCollider in edgeColliders)
            for (int index = 0; index < edgeCollider.points.Length - 1; index++)
            {
                Gizmos.DrawLine(transform.TransformPoint(edgeCollider.points[index]).change(z: -10), 
                    transform.TransformPoint(edgeCollider.points[index + 1]).change(z: -10));
            }
    }
}
