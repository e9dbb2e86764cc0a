/*
 * Draws the outline of every BoxCollider2D on this object as gizmo lines in the Scene view, in the
 * color from the base class. The colliders are collected in Start. Each box's corners are built
 * from its offset and half size, then rotated and moved by the transform and joined in order.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Use this script to view BoxCollider2D as Gizmos in Scene tab
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
[ExecuteInEditMode]
public class VisibleBoxCollider : VisibleCollider
{
    BoxCollider2D[] boxColliders;

    /// <summary>
    /// Corner signs in drawing order. The first corner repeats at the end to close the loop, so
    /// each box gets four lines.
    /// </summary>
    readonly Vector2[] traverse =
    {
        new Vector2(1f, 1f),
        new Vector2(1f, -1f),
        new Vector2(-1f, -1f),
        new Vector2(-1f, 1f),
        new Vector2(1f, 1f)
    };


    void Start()
    {
        boxColliders = GetComponents<BoxCollider2D>();
    }

    void OnDrawGizmos()
    {
        // Nothing is drawn before Start has collected the colliders, or while the component is
        // disabled.
        if (!enabled || boxColliders == null)
            return;

        Gizmos.color = color;

        foreach (var coll in boxColliders)
        {
            var points = traverse.Select(v => coll.offset + Vector2.Scale(coll.size / 2f, v)).ToArray();

            for (int index = 0; index < points.Length - 1; index++)
            {
                // Both ends of every line are placed at z -10.
                Gizmos.DrawLine((transform.position + transform.rotation * points[index]).change(z: -10),
                    (transform.position + transform.rotation * points[index + 1]).change(z: -10));                
            }
        }
    }
}
