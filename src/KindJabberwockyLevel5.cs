/*
 * Controls a creature that walks a waypoint route and can be neutralised with an extinguisher
 * item. Using the extinguisher locks the player's controls and plays the item activity with its
 * sounds. When the activity finishes, the code disables the collider, sends the creature to the
 * nearest wayToCabin waypoint and unlocks the controls. SitAndWait pauses the route for a set
 * time, and JumpThroughtHole moves the creature to a waypoint when a jump animation state ends.
 * The busy and defused flags are saved, and they decide what Predict reports.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KindJabberwockyLevel5 : Jabberwocky
{
    [SerializeField] private List<VolumedAudioClip> extinguisherSounds;
    [SerializeField] Collider2D collider;

    bool isBusy = false;
    bool isDefused = false;

    [SerializeField] WayPoint[] way;
    [SerializeField] WayPoint[] wayToCabin;
    [SerializeField] WayPoint jumpWaypoint;

    Coroutine waitingRoutine;

    private const string JUMP_ANIMATOR_TRIGGER = "Jump";
    private const string JUMP_ANIMATOR_STATE_1 = "Jump_1";

    [System.Serializable]
    class State : ScriptState
    {
        public bool isBusy;
        public bool isDefused;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        State state = scriptState as State;
        if (state != null)
        {
            isBusy = state.isBusy;
            isDefused = state.isDefused;

            // After a reload, a defused creature stays without collisions, the same as after the
            // activity callback runs.
            collider.enabled = !isDefused;
        }
    }
    public override ScriptState SaveToState()
    {
        return new State
        {
            isBusy = isBusy,
            isDefused = isDefused
        };
    }

    public override void Start()
    {
        base.Start();
        Walk();
        walker.StartWalk(false);
    }

    public void SitAndWait(float time)
    {
        waitingRoutine = StartCoroutine(SitAndWaitRoutine(time));
    }

    protected override ActivationResult ActivateInternal()
    {
        if (SceneManager.inventory.Contains(ItemName.EXTINGUISHER))
        {
            SceneManager.inventory.HandleAnimationItems(true, ItemName.EXTINGUISHER);
            SceneManager.vikingControl.LockControlsBy(this);
            // Controls stay locked until this completion callback runs at the end of the activity.
            StartCoroutine(ShowActivity(null, null, ItemName.EXTINGUISHER, null, ()=>
            {
                isDefused = true;
                collider.enabled = false;
                SendToCabin();
                SceneManager.inventory.DeselectAnimationItems();
                SceneManager.vikingControl.UnlockControls(this);
            }, extinguisherSounds));
            return ActivationResult.Successful;
        }
        return ActivationResult.Failed;
    }

    public override ActivationResult Predict()
    {
        return
            (isBusy || isDefused) ? ActivationResult.Failed : ActivationResult.Successful;
    }

    IEnumerator SitAndWaitRoutine(float time)
    {
        isBusy = false;
        walker.PauseWalk();
        // Clearing IsComeActionsInvoked on every route waypoint lets their arrival actions fire
        // again when the walk continues.
        ResetWaypoints();
        Idle();
        yield return new WaitForSeconds(time);
        isBusy = true;

        Walk();
        walker.ContinueWalk();
    }

    [ContextMenu("Send to cabin")]
    public void SendToCabin()
    {
        Walk();
        // Cancels a running sit so that it does not resume the old route after the creature has
        // been redirected.
        if (waitingRoutine != null) StopCoroutine(waitingRoutine);
        walker.startWayPont = FindNearestWaypoint(wayToCabin);
        walker.StartWalk(false);
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Does a linear search by 2D distance. An empty array returns null, and because the comparison
    /// is strict, ties keep the earlier waypoint; for example, distances 3, 1, 1 pick index 1.
    /// </summary>
    WayPoint FindNearestWaypoint(WayPoint[] waypoints)
    {
        WayPoint result = null;
        float minDistance = float.MaxValue;

        for (int i = 0; i < waypoints.Length; i++)
        {
            float distance = Vector2.Distance(transform.position, waypoints[i].transform.position);

            if (distance < minDistance)
            {
                minDistance = distance;
                result = waypoints[i];
            }
        }

        return result;
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        var ladderComponent = coll.gameObject.GetComponent<LadderControl>();

        if (ladderComponent != null)
            ladderComponent.ForgetLadder(null);
    }

    private void ResetWaypoints()
    {
        for (int i = 0; i < way.Length; i++)
            way[i].IsComeActionsInvoked = false;
    }

    public void JumpThroughtHole()
    {
        animator.SetTrigger(JUMP_ANIMATOR_TRIGGER);

        AnimatorStateListener asl = animator.GetBehaviour<AnimatorStateListener>();

        // The delegate is declared as null first so the lambda can refer to itself and unsubscribe
        // after the first Jump_1 exit; exits from other states are ignored.
        System.Action<AnimatorStateInfo> jumpAction = null;
        jumpAction = (AnimatorStateInfo asi) =>
        {
            if (asi.IsName(JUMP_ANIMATOR_STATE_1))
            {
                transform.position = jumpWaypoint.transform.position;
                walker.startWayPont = jumpWaypoint;
                walker.StartWalk(2f);
                asl.onStateExit -= jumpAction;
            }
        };
        asl.onStateExit += jumpAction;
    }


    IEnumerator WalkDelayRoutine(float delay)
    {
        yield return new WaitForSeconds(delay);

    }
}
