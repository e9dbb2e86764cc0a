using System.Linq;
using UnityEngine;

/// <summary>
/// Base class for visible colliders like VisibleBoxCollider and VisibleEdgeCollider
/// Used to switch on and off gizmos.
/// </summary>
public class VisibleCollider : MonoBehaviour
{
    public Color color = Color.green;

    /// <summary>
    /// Only enables or disables objects of this exact type whose color equals this one's, so
    /// different colors can be toggled separately.
    /// </summary>
    void SwitchAllLikeThis(bool on)
    {
        FindObjectsOfType(GetType()).ToList().ForEach(obj =>
        {
            var col = obj as VisibleCollider;

            if(col.color == color)
                col.enabled = on;
        });
    }

    [ContextMenu("Disable All Like This")]
    protected void DisableAllLikeThis()
    {
        SwitchAllLikeThis(false);
    }

    [ContextMenu("Enable All Like This")]
    protected void EnableAllLikeThis()
    {
        SwitchAllLikeThis(true);
    }
}
