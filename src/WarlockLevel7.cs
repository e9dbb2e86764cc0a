/*
 * Controls a warlock who rides a WarlockPlatform and fires a WarlockShot beam at the viking.
 * Update sets the platform's acceleration every frame from target state and IsShooting. Shot turns
 * to face the target and triggers the animation, and ShotAnimationEvent starts the beam. A
 * reported kill makes the warlock laugh. Activation always fails and the saved state carries no
 * data.
 */
using System.Collections;
using UnityEngine;
using System;

public class WarlockLevel7 : ActivatableNPC
{
    [Serializable]
    class WarlockState : ScriptState
    { }

    public float shotTimer;
    public WarlockShot shotEffect;
    public WarlockPlatform platform;
    public Vector2 platformControlAcceleration;

    [SerializeField]
    private Animator animator;
    /// <summary>
    /// Set to SceneManager.vikingDeath in Start.
    /// </summary>
    private VikingDeath target;

    const string TALK_ANIMATOR_BOOL = "Talk";
    const string LAUGH_ANIMATOR_TRIGGER = "Laugh";
    const string SHOT_ANIMATOR_TRIGGER = "Shot";
    const float SHOT_SPEED = 5;
    
    private void Update()
    {
        if (target != null && target.alive)
        {
            // While the target lives, the full acceleration applies except for y during a beam.
            // For example, platformControlAcceleration (2,3) gives (2,3), or (2,0) while shooting,
            // which holds the platform's height.
            platform.Acceleration = new Vector2(platformControlAcceleration.x, shotEffect.IsShooting ? 0 : platformControlAcceleration.y);
        }
        else
        {
            // No target or a dead one stops the pull, leaving the platform's wave motion only.
            platform.Acceleration = Vector2.zero;
        }
    }

    protected override ActivationResult ActivateInternal()
    {
        // The warlock cannot be activated.
        return ActivationResult.Failed;
    }

    public void Laugh()
    {
        animator.SetTrigger(LAUGH_ANIMATOR_TRIGGER);
    }

    public override ScriptState SaveToState()
    {
        WarlockState state = new WarlockState();
        return state;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        WarlockState state = scriptState as WarlockState;

        if (state != null)
        {

        }
    }

    public override void Start()
    {
        base.Start();
        target = SceneManager.vikingDeath;
        // Unsubscribed in OnDestroy.
        shotEffect.OnTargetKilled += StopChase;
    }

    IEnumerator ShotRoutine()
    {
        // Waits once before the first shot. Aliveness is checked again after each wait, so a dead
        // target gets no further shots.
        yield return new WaitForSeconds(shotTimer);

        while (target != null && target.alive)
        {
            Shot(target.gameObject);

            yield return new WaitForSeconds(shotTimer);
        }
    }

    public void Shot(GameObject effectTarget)
    {
        FlipToTarget(effectTarget);
        animator.SetTrigger(SHOT_ANIMATOR_TRIGGER);
    }

    void ShotAnimationEvent()
    {
        // Starts the beam; Shot only triggers the animation.
        shotEffect.Shot();
    }

    void FlipToTarget(GameObject targ)
    {
        if (target != null)
        {
            Vector3 dir = targ.transform.position - transform.position;
            // Scaling by (-1,0,0) keeps the flipped sign of dir.x, and the second scale multiplies
            // in localScale. Example: target 4 units to the right, transform unrotated,
            // localScale.x 1: this gives (-1,0,0), which differs from right (1,0,0), so scale x
            // flips to -1. Next time it gives (1,0,0), which matches, so nothing flips.
            Vector3 maxScaleDir = Vector3.Scale(dir, Vector2.left).normalized;
            maxScaleDir = Vector3.Scale(maxScaleDir, transform.localScale);
            
            if (transform.right != maxScaleDir)
            {
                transform.localScale = Vector3.Scale(transform.localScale, new Vector3(-1, 1, 1));
            }
        }
    }

    void StopChase()
    {
        Laugh();
    }

    protected void OnDestroy()
    {
        shotEffect.OnTargetKilled -= StopChase;
    }
}
