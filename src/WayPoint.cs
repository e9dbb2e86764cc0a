/*
 * Waypoint in a linked chain that fires its On come event on arrival and On move to next when a
 * walker leaves it. Whether the arrival event has fired is kept in saveable state, and by default
 * that flag is what lets a walker proceed.
 */
using UnityEngine;

public class WayPoint : DieWithGloryScript {

	public WayPoint next;
	public bool facingRight;
    public bool directionalFacing;

    
    [SerializeField, Header("On come:")]
    protected UnityEngine.Events.UnityEvent OnCome;
    [SerializeField]
    bool canInvokeMultipleTimes;

    [SerializeField, Header("On move to next:")]
    protected UnityEngine.Events.UnityEvent OnStartMoveToNext;


    State state = new State();


    public bool IsComeActionsInvoked {
        get
        {
            return state.isComeActionsInvoked;
        }
        set {
            state.isComeActionsInvoked = value;
        }
    }


    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as State;
    }

    public override ScriptState SaveToState()
    {
        return state;
    }

    public virtual void OnComeActions() {
        // Without canInvokeMultipleTimes the event fires once; repeat calls, such as a walker
        // calling each frame, do nothing.
        if (!state.isComeActionsInvoked || canInvokeMultipleTimes)
        {
            OnCome.Invoke();
            state.isComeActionsInvoked = true;
        }

    }

    public void OnMoveToNextActions() {
        OnStartMoveToNext.Invoke();
    }

    public virtual bool IsReadyToProceed() {
        return state.isComeActionsInvoked;
    }

    [System.Serializable]
    public class State : ScriptState
    {
        public bool isComeActionsInvoked;
    }
}
