using System;

// Animates a float through its setter on the game clock. It starts as soon as it is made;
// WaitFinished gives the promise of its end.
public class FloatAnimator : BasicAnimation
{
    private readonly float from;
    private readonly float to;
    private readonly Action<float> set;

    public FloatAnimator(float from, float to, float duration, Action<float> set) : base(null, duration)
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
        set(from + (to - from) * progress);
    }
}
