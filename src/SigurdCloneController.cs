/*
 * Walks Sigurd's future clone along waypoints and lets him hand over a charged battery. StartWalk
 * resets his position and facing, and the walker starts only when the SigurdCloneStandUp animator
 * state exits. ShowBatteryDialog pauses the walk, then resumes it and gives BATTERY for the
 * giveChargedBattery result. InTeleport plays the teleport and closes the TimeMachine's portal a
 * second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime;

public class SigurdCloneController : DieWithGloryScript {
    public Transform startPoint;
    
    private Animator animator;
    private WayPointWalker walker;

    private const string WALK_ANIMATOR_BOOL = "Walk";
    private const string TELEPORT_TRIGGER = "Teleport";
    private const float WALK_SPEED = 3f;
    
    private Vector3 initialDirection;

    public override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        walker = GetComponent<WayPointWalker>();
        // The starting localScale holds the facing, which each StartWalk restores.
        initialDirection = transform.localScale;
    }

    public void ShowBatteryDialog()
    {
        PauseWalk();
        SceneManager.Dialogs.script.many("sigurdFromFuture", delegate(string result)
        {
            if (result == "giveChargedBattery")
            {
                ContinueWalk();
                SceneManager.inventory.Pick(ItemName.BATTERY);
            }
        });
    }

    public void StartWalk()
    {

        transform.position = startPoint.transform.position;
        transform.localScale = initialDirection;

        animator.SetBool(WALK_ANIMATOR_BOOL, true);
        // Each call adds another handler to the behaviour's event.
        animator.GetBehaviour<SigurdCloneStandUp>().onStateExit += () => walker.StartWalk(false);
    }

    public void InTeleport()
    {
        animator.SetTrigger(TELEPORT_TRIGGER);
        StartCoroutine(Disappear());
    }
    
    private IEnumerator Disappear()
    {
        yield return new WaitForSeconds(1f);
        FindObjectOfType<TimeMachine>().ClosePortalFromFuture();
    }

    public void StopWalk()
    {
        if (walker != null)
        {
            walker.StopWalk();
        }
    }

    private void PauseWalk()
    {
        animator.SetBool(WALK_ANIMATOR_BOOL, false);
        walker.speed = 0;
    }

    private void ContinueWalk()
    {
        animator.SetBool(WALK_ANIMATOR_BOOL, true);
        walker.speed = WALK_SPEED;
    }

    private void Update()
    {
        // Runs every frame, so walk speed and the Walk flag follow partialPause alone, and a pause
        // from elsewhere holds only while partialPause is on.
        if (TimeManager.partialPause.On)
        {

            PauseWalk();
        }
        else
        {
            ContinueWalk();
        }
    }
}
