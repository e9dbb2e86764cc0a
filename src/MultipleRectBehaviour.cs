/*
 * Base for behaviours covering several rects; a position is inside when any rect contains it,
 * checked in order.
 */
using UnityEngine;

public abstract class MultipleRectBehaviour : MonoBehaviour 
{
    public RectBehaviour[] rects;

    protected bool AreaContains(Vector3 position)
    {
        for (int i = 0; i < rects.Length; i++)
        {
            if (rects[i].AreaContains(position))
            {
                return true;
            }
        }
        return false;
    }
}    
