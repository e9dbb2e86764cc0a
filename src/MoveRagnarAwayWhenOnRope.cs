/*
 * Moves Ragnar's offset to away while this RopeParent's rope is taken, and restores his default
 * offset when it is released.
 */
using UnityEngine;

public class MoveRagnarAwayWhenOnRope : MonoBehaviour
{
    public Ragnar ragnar;
    public Vector2 away;

    void Start()
    {
        GetComponent<RopeParent>().onRopeTaken += () => { ragnar.offset = away; };
        GetComponent<RopeParent>().onRopeReleased += () => { ragnar.RestoreDefaultOffset(); };
    }

}
