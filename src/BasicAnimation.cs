using System.Collections.Generic;
using RSG;
using UnityEngine;

// A tween on the game clock (TimeManager.GameTime), so it halts while the game is paused. Run
// starts it and returns the promise resolved at its end (WaitFinished gives the same promise
// before or after the start). Interrupt stops it where it is, and that promise never resolves.
// The running ones are stepped every frame by a driver object made on the first run.
public abstract class BasicAnimation
{
    public static readonly List<BasicAnimation> running = new List<BasicAnimation>();

    private static Driver driver;

    // Null for an animation that does not move a transform.
    protected readonly Transform target;

    private readonly Promise finished = new Promise();
    private float duration;
    private float startTime;
    private bool started;
    private bool stopped;

    protected BasicAnimation(Transform target, float duration)
    {
        this.target = target;
        this.duration = duration;
    }

    public bool animating
    {
        get { return started && !stopped; }
    }

    public IPromise Run()
    {
        if (!started && !stopped)
        {
            started = true;
            startTime = TimeManager.GameTime();
            Begin();
            running.Add(this);
            StartDriver();
            // A zero duration ends here, before Run returns.
            Step();
        }
        return finished;
    }

    public IPromise WaitFinished()
    {
        return finished;
    }

    public void Interrupt()
    {
        stopped = true;
        running.Remove(this);
    }

    public void SkipAnimation()
    {
        if (stopped)
        {
            return;
        }
        if (!started)
        {
            started = true;
            Begin();
        }
        Apply(1f);
        End();
    }

    // Starts again from the current value, over the time that was left.
    protected void Restart()
    {
        if (animating)
        {
            float now = TimeManager.GameTime();
            duration = Mathf.Max(0f, duration - (now - startTime));
            startTime = now;
            Begin();
        }
    }

    // Takes the start value.
    protected abstract void Begin();

    protected abstract void Apply(float progress);

    public override string ToString()
    {
        return GetType().Name + (target != null ? " " + target.name : "");
    }

    private void Step()
    {
        // The transform was destroyed, e.g. with its scene.
        if (!ReferenceEquals(target, null) && target == null)
        {
            Interrupt();
            return;
        }

        float progress = duration > 0f ? Mathf.Clamp((TimeManager.GameTime() - startTime) / duration, 0f, 1f) : 1f;
        Apply(progress);
        if (progress >= 1f)
        {
            End();
        }
    }

    private void End()
    {
        stopped = true;
        running.Remove(this);
        finished.Resolve();
    }

    private static void StartDriver()
    {
        if (driver == null)
        {
            var go = new GameObject();
            GameObject.DontDestroyOnLoad(go);
            go.name = "Basic Animations";
            driver = go.AddComponent<Driver>();
        }
    }

    private class Driver : MonoBehaviour
    {
        void Update()
        {
            // A copy, as steps remove finished animations from the list.
            foreach (var animation in running.ToArray())
            {
                if (animation.animating)
                {
                    animation.Step();
                }
            }
        }
    }
}
