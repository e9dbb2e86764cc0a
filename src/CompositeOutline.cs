/*
 * Outline that forwards visibility changes to each outline in its array, in order.
 */
using UnityEngine;

public class CompositeOutline : OutlineBase {

    public OutlineBase[] outlines;

    public override void SwitchVisibility(bool visible)
    {
        for (int i = 0; i < outlines.Length; ++i) {
            outlines[i].SwitchVisibility(visible);
        }
    }
}
