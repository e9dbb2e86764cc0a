/*
 * Waits five seconds, then starts the red knight walking from one of two waypoints: the back
 * platform if the icicles have fallen or are about to fall, otherwise the spot under the icicles.
 * The wait runs as a savable coroutine named CalculateRoutine. On load, running coroutines are
 * stopped and that one is restored from the saved state.
 */
using UnityEngine;
using System.Collections;

public class KnightBeforeIcicles : DieWithGloryScript
{
    public WayPoint underIciclesWaypoint;
    public WayPoint backPlatformWaypoint;

    RedKnightBehaviourLevel2 redKnightLevel2;

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);

        StopAllCoroutines();
        // StopAllCoroutines runs before this so the restored routine does not run alongside one
        // started before the load.
        LoadCoroutine("CalculateRoutine", x => CalculateRoutine(x));
    }

    public override void Start()
    {
        base.Start();

        redKnightLevel2 = FindObjectOfType<RedKnightBehaviourLevel2>();
    }

    public void CalculateNextWaypoint()
    {
        StartSavableCoroutine(x => CalculateRoutine(x), "CalculateRoutine");
    }

    IEnumerator CalculateRoutine(CoroutineState state)
    {
        Debug.Log("Calculate");
        yield return new WaitForSeconds(5f);

        if (LevelManager.ContainsFact(Fact.IciclesHasFallen) || LevelManager.ContainsFact(Fact.IciclesGoingToFall))
            redKnightLevel2.waypointWalker.startWayPont = backPlatformWaypoint;
        else
        {
            // Choosing the waypoint under the icicles also records that the knight is going to
            // die.
            LevelManager.SetFact(Fact.RedKnightGoingToDie, true);
            redKnightLevel2.waypointWalker.startWayPont = underIciclesWaypoint;
        }

        redKnightLevel2.waypointWalker.StartWalk(true);

        FinishSavableCoroutine(state);
    }
}
