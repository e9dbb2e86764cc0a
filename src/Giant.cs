/*
 * Starts the Giant's waypoint walk in Start and notifies onLevelBeginningWalkStarted listeners,
 * which lets the chicken turn dynamic and fall. OnLevelBeginningPathFinished stops the walk and
 * hides giantRoot.
 */
using System;
using UnityEngine;

public class Giant : DieWithGloryScript
{
    public SmoothWayPointWalker walker;
    [SerializeField]
    private GameObject giantRoot;

    private float moveSpeed = 9;

    /// <summary>
    /// Starts as an empty delegate, so invoking it with no subscribers does not throw;
    /// ChickenController subscribes in Awake, before this Start runs.
    /// </summary>
    public Action onLevelBeginningWalkStarted = delegate { };

    public override void Start()
    {
        base.Start();
        StartWalkOnLevelBegin();
    }

    void StartWalkOnLevelBegin()
    {
        walker.StartWalk();
        onLevelBeginningWalkStarted();
    }

    public void OnLevelBeginningPathFinished()
    {
        walker.StopWalk();
        giantRoot.SetActive(false);
    }
}
