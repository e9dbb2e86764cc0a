/*
 * Moves the target's local scale from its value at Begin to the goal fixed in the constructor.
 */
using UnityEngine;

// Scales a transform to a local scale.
public class ResizeAnimation : BasicAnimation
{
    private Vector3 from;
    private readonly Vector3 to;

    public ResizeAnimation(Transform target, Vector3 scale, float duration) : base(target, duration)
    {
        to = scale;
    }

    protected override void Begin()
    {
        from = target.localScale;
    }

    protected override void Apply(float progress)
    {
        // Lerp clamps progress to 0..1, so from (1,1,1) to (3,3,3) at 0.5 gives (2,2,2).
        target.localScale = Vector3.Lerp(from, to, progress);
    }
}
