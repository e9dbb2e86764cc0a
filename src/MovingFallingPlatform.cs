/*
 * Makes a moving platform that, after timer seconds in FallTimerRoutine, turns dynamic, drops
 * every rider and detaches from its parent. The saved state records the fallen flag and the timer.
 * A platform loaded as fallen, or with a negative timer, is deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingFallingPlatform : MovingPlatform
{
    class State : ScriptState
    {
        public bool isFell;
        public float timer;
    }

    public float timer;

    private new Rigidbody2D rigidbody;

    private bool isFell;

    public override void Awake()
    {
        base.Awake();
        rigidbody = GetComponent<Rigidbody2D>();
    }

    IEnumerator FallTimerRoutine()
    {
        yield return new WaitForSeconds(timer);
        CrashPlatform();
    }

    void CrashPlatform()
    {
        // Hands the platform to physics so it falls.
        rigidbody.isKinematic = false;
        isFell = true;
        for (int i = platformObjects.Count - 1; i >= 0; i--)
        {
            // Iterates backwards because AttachMovingObject shrinks the list.
            AttachMovingObject(platformObjects[i], false);
        }
        // Unparenting stops the platform following the object that carried it.
        transform.SetParent(null);
    }

    public override ScriptState SaveToState()
    {
        State scriptState = new State()
        {
            isFell = isFell,
            timer = timer,
        };

        return scriptState;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        State loadState = scriptState as State;
        if (loadState != null)
        {
            isFell = loadState.isFell;
            timer = loadState.timer;

            // A platform that had already fallen is hidden on load, not replayed.
            if (isFell || timer < 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
