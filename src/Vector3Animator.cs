using System;
using UnityEngine;

// Animates a Vector3 through its setter on the game clock. It starts as soon as it is made;
// WaitFinished gives the promise of its end.
public class Vector3Animator : BasicAnimation
{
    private readonly Vector3 from;
    private readonly Vector3 to;
    private readonly Action<Vector3> set;

    public Vector3Animator(Vector3 from, Vector3 to, float duration, Action<Vector3> set) : base(null, duration)
    {
        this.from = from;
        this.to = to;
        this.set = set;
        Run();
    }

    protected override void Begin()
    {
    }

    protected override void Apply(float progress)
    {
        set(Vector3.Lerp(from, to, progress));
    }
}
