/*
 * Controls the red knight on level 2 with a WayPointWalker driven by level facts. Start sets
 * RedKnightNeedToStartWalk, and its handler starts the walk at BeforeBridge. Later facts trigger
 * the survival check once he is over the bridge, resume walking from BeforeIcicles after the
 * flight to the dragon, or hang him at a fixed point after the flight back. The name of the
 * current target waypoint is saved in State, and loading restarts the walk from it. Touching an
 * UnderTheBridge collider kills a living knight and plays his fall sound.
 */
using UnityEngine;

public class RedKnightBehaviourLevel2 : NPCLevelBehaviour {

    /// <summary>
    /// The world position the knight is moved to when he dangles after the flight back.
    /// </summary>
    private static readonly Vector3 RED_KNIGHT_HANG_POSITION = new Vector3(13.32f, 8.31f, 0);

    public RedKnight knightScript;
    private string stateName;

    [System.Serializable]
    public class State : ScriptState {
        public string targetWayPointName;
    }

    public State state = new State();

    public WayPointWalker waypointWalker;
    private string targetWayPointName;

    protected override void LoadFromState(ScriptState scriptState) {
        state = scriptState as State;

        // чтобы сбросить предыдущий путь, если он был
        waypointWalker.StopWalk();
        // A null name means the knight had no target waypoint when saved, so he stays stopped
        // after the reset above.
        if (state.targetWayPointName != null) {
            // The object name is the only key saved, so the waypoint must be findable by that name
            // when the state is loaded.
            waypointWalker.startWayPont = GameObject.Find(state.targetWayPointName).GetComponent<WayPoint>();
            waypointWalker.StartWalk();
        }
    }

    public override ScriptState SaveToState() {
        var target = waypointWalker.TargetWayPoint;
        // Stores null when the walker has no target, which LoadFromState reads as "don't walk".
        state.targetWayPointName = target != null ? target.gameObject.name : null;

        return state;
    }

    public override void InitializeBehaviour() {
        knightScript = GetComponent<RedKnight>();
        waypointWalker = GetComponent<WayPointWalker>();
        initialized = true;

        // If the scene has a TakeRedKnightSwordAction object, it becomes a child of the knight at
        // a fixed local offset, so it moves with him.
        var knightSwordCakch = GameObject.Find("TakeRedKnightSwordAction");
        if (knightSwordCakch != null) {
            knightSwordCakch.transform.parent = gameObject.transform;
            knightSwordCakch.transform.localPosition = new Vector2(4.5f, -1);
        }

        GotReadyToSave();
    }

    public override void Start() {
        base.Start();
        // The fact reaches StartWalkingOnFactDone through OnFactDone; OnEnable runs before Start,
        // so that handler is already subscribed.
        LevelManager.SetFact(Fact.RedKnightNeedToStartWalk);
    }

    /// <summary>
    /// Four handlers share the one OnFactDone event, and each ignores every fact but its own. They
    /// are removed in OnDestroy, so they stay attached while the object is disabled.
    /// </summary>
    void OnEnable() {
        Singleton<LevelManager>.Instance.OnFactDone += StartWalkingOnFactDone;
        Singleton<LevelManager>.Instance.OnFactDone += CheckIfSurvivedOnFactDone;
        Singleton<LevelManager>.Instance.OnFactDone += ContinueWalkAfterFlightOnFactDone;
        Singleton<LevelManager>.Instance.OnFactDone += FinishedFlightBackOnFact;
    }

    private void StartWalkingOnFactDone(Fact fact) {
        if (fact == Fact.RedKnightNeedToStartWalk) {
            waypointWalker.startWayPont = GameObject.Find("BeforeBridge").GetComponent<WayPoint>();
            waypointWalker.StartWalk();
        }
    }

    private void CheckIfSurvivedOnFactDone(Fact fact) {
        if (fact == Fact.RedKnightOverBridge) {
            Singleton<LevelManager>.Instance.CheckDeclaredEvent(TriggerName.RedKnight, StoryEventName.RedKnightSurvives, Fail.RED_KNIGHT_SURVIVES);
        }
    }

    private void ContinueWalkAfterFlightOnFactDone(Fact fact) {
        if (fact == Fact.RedKnightFinishedFlightToDragon) {
            waypointWalker.startWayPont = GameObject.Find("BeforeIcicles").GetComponent<WayPoint>();
            waypointWalker.StartWalk();
        }
    }

    private void FinishedFlightBackOnFact(Fact fact) {
        if (fact == Fact.RedKnightFinishedFlightBack) {
            // Facing is forced before the knight dangles and is moved to the fixed hang position,
            // so the pose doesn't depend on where the flight ended.
            GetComponent<FacingFlipper>().SetFacing(true);
            knightScript.Dangle();
            knightScript.transform.position = RED_KNIGHT_HANG_POSITION;
        }
    }

    void OnTriggerEnter2D(Collider2D coll) {
        // The dead check keeps a second contact with the collider from replaying the fall sound
        // and calling Die again.
        if (coll.gameObject.GetComponent<UnderTheBridge>() != null && !GetComponent<RedKnight>().dead) {
            var sound = GetComponent<RedKnightSound>();
            if (sound != null)
                sound.PlayFallSound();
            knightScript.Die("Crow");
        }
    }

    protected void OnDestroy() {
        // The null check covers the case where the LevelManager instance is already gone when this
        // object is destroyed.
        if (Singleton<LevelManager>.Instance != null) {
            Singleton<LevelManager>.Instance.OnFactDone -= StartWalkingOnFactDone;
            Singleton<LevelManager>.Instance.OnFactDone -= CheckIfSurvivedOnFactDone;
            Singleton<LevelManager>.Instance.OnFactDone -= ContinueWalkAfterFlightOnFactDone;
            Singleton<LevelManager>.Instance.OnFactDone -= FinishedFlightBackOnFact;
        }
    }
}
