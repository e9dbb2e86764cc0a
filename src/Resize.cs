/*
 * Every LateUpdate, in edit mode too, sets localScale to the target's rect size times Multiplier
 * plus Delta, with z at 1. For example, a 200×100 rect with Multiplier (0.5, 0.5) gives (100, 50,
 * 1).
 */
using UnityEngine;

[ExecuteInEditMode]
public class Resize : MonoBehaviour
{
    public RectTransform target;

    public Vector2 Multiplier = Vector2.one;
    public Vector2 Delta= Vector2.zero;

    public Vector3 TargetScale()
    {
        return (Vector2.Scale(target.rect.size, Multiplier) + Delta).withZ(1);
    }

    [ContextMenu("UpdateSize")]
    public void UpdateSize()
    {
        transform.localScale = TargetScale();
    }

    void LateUpdate()
    {
        UpdateSize();
    }
}
