using UnityEngine;

// Moves a transform's local position to a point.
public class MoveAnimation : BasicAnimation
{
    private Vector3 from;
    private Vector3 to;

    public MoveAnimation(Transform target, Vector3 to, float duration) : base(target, duration)
    {
        this.to = to;
    }

    // A running move turns toward the new point from where it is, in the time it had left.
    public void ChangeTarget(Vector3 to)
    {
        this.to = to;
        Restart();
    }

    protected override void Begin()
    {
        from = target.localPosition;
    }

    protected override void Apply(float progress)
    {
        target.localPosition = Vector3.Lerp(from, to, progress);
    }
}
