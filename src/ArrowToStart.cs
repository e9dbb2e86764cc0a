/*
 * Reveals the arrow sprite on the first Show call, and later calls do nothing.
 */
using UnityEngine;

public class ArrowToStart : MonoBehaviour
{
    bool shown = false;

    public void Show()
    {
        if (shown)
            return;

        shown = true;

        GetComponent<SpriteRenderer>().enabled = true;
    }
}
