/*
 * Each frame, disables rope controls unless the viking stands inside one of this object's
 * rectangles.
 */
using UnityEngine;

public class RopeInterationRectArea : MultipleRectBehaviour {

    public Rope rope;

    void Update() {
        rope.disableForControls = !AreaContains(SceneManager.viking.transform.position);
    }
}
