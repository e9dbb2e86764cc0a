/*
 * Base for scene objects the viking uses. ShowActivity moves the viking to the nearest child
 * StayPoint and stops its movement. It plays the item-use animation with one-shot start and finish
 * callbacks, waits activateTime seconds, then restores control and runs the after callback. The
 * static somethingActivating flag is shared by all instances, so only one activation runs at a
 * time; the per-instance activating flag is set and cleared alongside it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public abstract class ActivatableObject : Activatable
{
    /// <summary>
    /// True only while this instance's ShowActivity is between its start and its final step.
    /// </summary>
    protected bool activating = false;

    public float activateTime = 0;

    public enum PositioningType
    {
        Teleport, WalkByAI, Off
    }

    public PositioningType positioning = PositioningType.Teleport;

    // Restrict simultaneous activations
    public static bool somethingActivating = false;
    const string ITEM_ACTION_ANIMATOR_TRIGGER = "UseItem";
    const string ITEM_ACTION_ANIMATOR_BOOL = "DoingAction";
    const string SMOKE_FINISH_ANIMATOR_TRIGGER = "Finished";

    public override void Start()
    {
        base.Start();
        // Every instance's Start clears the shared static flag, so a flag still set by an
        // activation that never reached its end does not block later activations.
        somethingActivating = false;
    }

    /// <summary>
    /// Builds a handler that runs the callback once and then removes itself from onItemUseFinished.
    /// The variable is declared as null first so the lambda can refer to itself when unsubscribing.
    /// </summary>
    private Action MakeOnItemUseFinishedAction(Action callback)
    {
        Action wrapper = null;
        wrapper = () => {
            if (callback != null) { callback(); }
            SceneManager.vikingControl.GetComponent<VikingAnimation>().onItemUseFinished -= wrapper;
        };
        return wrapper;
    }

    /// <summary>
    /// Same one-shot pattern as the finish wrapper, for onItemUseStarted.
    /// </summary>
    private Action MakeOnItemUseStartedAction(Action callback)
    {
        Action wrapper = null;
        wrapper = () => {
            if (callback != null) { callback(); }
            SceneManager.vikingControl.GetComponent<VikingAnimation>().onItemUseStarted -= wrapper;
        };
        return wrapper;
    }

    /// <summary>
    /// Coroutine that drives one full activation. It returns at once, doing nothing, if any object
    /// is already activating. Callers should run it with StartCoroutine so the waits take effect.
    /// </summary>
    protected virtual IEnumerator ShowActivity(Action after = null, Action onAnimationStart = null, ItemName item = ItemName.None, Action onItemUseStarted = null, Action finishAction = null, List<VolumedAudioClip> itemUseSounds = null)
    {
        if (somethingActivating)
        {
            yield break;
        }
        somethingActivating = true;
        activating = true;

        // The viking is moved (teleported, walked or left alone) before any animation starts, and
        // this waits until the walk ends.
        yield return StartCoroutine(PositionVikingAtBestStayPoint());

        SceneManager.vikingControl.GetComponent<Move>().enabled = false;
        // Controls are locked only for a timed activation; the unlock below uses the same
        // activateTime > 0 test, so locks and unlocks stay paired.
        if (activateTime > 0f)
        {
            SceneManager.vikingControl.LockControlsBy(this);
        }

        var vikingAnimation = SceneManager.vikingControl.GetComponent<VikingAnimation>();
        if (vikingAnimation != null)
        {
            // Handlers are attached before the animation is played so they catch its start and
            // finish events; each removes itself after firing once.
            vikingAnimation.onItemUseFinished += MakeOnItemUseFinishedAction(finishAction);
            vikingAnimation.onItemUseStarted += MakeOnItemUseStartedAction(onItemUseStarted);
        }

        var vikingSound = SceneManager.vikingControl.GetComponent<VikingSound>();
        if (vikingSound != null)
        {
            vikingSound.PrepareItemUseSounds(itemUseSounds);
        }

        SceneManager.vikingControl.PlayItemUseAnimation(item);
        SceneManager.vikingControl.GetComponent<Animator>().SetBool(ITEM_ACTION_ANIMATOR_BOOL, true);
        if (onAnimationStart != null)
        {
            onAnimationStart();
        }

        // The Move component stays disabled for the whole activateTime; after the wait, state is
        // restored before after runs.
        yield return new WaitForSeconds(activateTime);
        SceneManager.vikingControl.GetComponent<Move>().enabled = true;
        if (activateTime > 0)
        {
            SceneManager.vikingControl.UnlockControls(this);
        }
        SceneManager.viking.GetComponent<Animator>().SetBool(ITEM_ACTION_ANIMATOR_BOOL, false);
        if (after != null)
        {
            after();
        }

        // Both flags are cleared last, so a new activation can begin only after the after callback
        // has returned.
        activating = false;
        somethingActivating = false;
    }

    /// <summary>
    /// Picks the child StayPoint with the smallest straight-line distance to the viking.
    /// </summary>
    protected virtual StayPoint BestStayPoint()
    {
        var stayPoints = GetComponentsInChildren<StayPoint>().ToList();
        return stayPoints.MinBy(sp =>
        {
            return (sp.transform.position - SceneManager.viking.transform.position).magnitude;
        });
    }

    System.Collections.IEnumerator PositionVikingAtBestStayPoint()
    {
        var bestStayPoint = BestStayPoint();
        // With no stay point the viking is not moved at all, whatever the positioning mode is.
        if (bestStayPoint == null)
        {
            yield break;
        }
        if (positioning == PositioningType.Off)
        {
            yield break;
        }
        else if (positioning == PositioningType.Teleport)
        {
            bestStayPoint.Teleport();
        }
        else if (positioning == PositioningType.WalkByAI)
        {
            // Local flag captured by the walk-finished callback; the loop below polls it once per
            // physics step until the walk reports completion.
            bool walking = true;
            bestStayPoint.WalkByAI(delegate ()
            {
                walking = false;
            }, false);
            while (walking)
            {
                yield return new WaitForFixedUpdate();
            }
        }
    }

    /// <summary>
    /// Turns off only the Collider2D; the GameObject itself stays active.
    /// </summary>
    public void Desactivate()
    {
        GetComponent<Collider2D>().enabled = false;
    }
}
