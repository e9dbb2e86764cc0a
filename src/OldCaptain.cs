/*
 * Serves as the base for the captain characters. It wraps animator triggers for walking, eating,
 * drinking, sleeping and idling, and keeps a busy flag that the variants check before acting.
 * Every AnimatorStateListener on the animator forwards its state exits into one private event,
 * which Drink uses to run its callback once the drink state ends. Eat also records the
 * CaptainFeeded fact.
 */
using UnityEngine;
using System;

public class OldCaptain : ActivatableNPC
{
    public WayPointWalker walker;
    [SerializeField]
    protected Animator animator;
    protected bool isBusy;


    protected const string EAT_ANIMATOR_TRIGGER = "Eat";
    protected const string DRINK_ANIMATOR_TRIGGER = "Drink";
    protected const string WALK_ANIMATOR_TRIGGER = "Walk";
    protected const string SLEEP_ANIMATOR_BOOL = "Sleep";
    protected const string IDLE_ANIMATOR_BOOL = "Idle";
    protected const string DRINK_ANIMATOR_STATE = "Drink";
    protected const string WALK_DOWN_ANIMATOR_TRIGGER = "WalkDown";

    public void SetBusy(bool busy)
    {
        isBusy = busy;
    }

    /// <summary>
    /// Fed by every listener behaviour on the animator; each handler filters exits by state name
    /// itself.
    /// </summary>
    event Action<AnimatorStateInfo> OnHandleStateExit;

    void OnEnable()
    {
        AnimatorStateListener[] asls = animator.GetBehaviours<AnimatorStateListener>();

        for (int i = 0; i < asls.Length; i++)
        {
            asls[i].onStateExit += HandleStateExit;
        }
    }

    void OnDisable()
    {
        AnimatorStateListener[] asls = animator.GetBehaviours<AnimatorStateListener>();

        for (int i = 0; i < asls.Length; i++)
        {
            asls[i].onStateExit -= HandleStateExit;
        }
    }

    public void Walk()
    {
        animator.SetTrigger(WALK_ANIMATOR_TRIGGER);
    }

    public void WalkDown()
    {
        animator.SetTrigger(WALK_DOWN_ANIMATOR_TRIGGER);
    }

    public void Eat()
    {
        animator.SetTrigger(EAT_ANIMATOR_TRIGGER);
        LevelManager.SetFact(Fact.CaptainFeeded, true);
    }

    public void Sleep()
    {
        animator.SetTrigger(SLEEP_ANIMATOR_BOOL);
    }

    public void Idle()
    {
        animator.SetTrigger(IDLE_ANIMATOR_BOOL);
    }

    public void Drink(Action onDone)
    {
        // With no callback, the trigger is still set but no handler is registered.
        if (onDone != null)
        {
            Action<AnimatorStateInfo> triggerAction = null;
            // Declared first and assigned afterwards so the lambda can unsubscribe itself. It
            // ignores exits from other states and fires once for the drink state.
            triggerAction = (AnimatorStateInfo state) =>
                {
                    if (state.IsName(DRINK_ANIMATOR_STATE))
                    {
                        onDone.Invoke();
                        OnHandleStateExit -= triggerAction;
                    }
                };
            OnHandleStateExit += triggerAction;
        }

        animator.SetTrigger(DRINK_ANIMATOR_TRIGGER);
    }

    void HandleStateExit(AnimatorStateInfo stateInfo)
    {
        if (OnHandleStateExit != null)
        {
            OnHandleStateExit(stateInfo);
        }
    }

}
