/*
 * Models a fire that can be lit, optionally with an explosion, and put out with an extinguisher.
 * While the fire burns, a coroutine counts the serialized timer down, skipping partial pauses, and
 * raises OnTimerEnded once the timer passes zero. Activating with an extinguisher plays the
 * extinguish activity, and only then puts the fire out and spends the item. The timer and lit flag
 * are saved, so a reload resumes the countdown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ShipEngineFire : ActivatableObject
{
    [SerializeField]
    private List<VolumedAudioClip> extinguisherSounds;
    /// <summary>
    /// Seconds left before OnTimerEnded. It is never reset here, so relighting continues from the
    /// remaining value.
    /// </summary>
    [SerializeField]
    private float timer;
    [SerializeField]
    private Collider2D collider;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private ParticleSystem[] particles;
    [SerializeField]
    private ShipDamage explosion;

    public UnityEvent OnTimerEnded;

    private bool isActive;

    private Coroutine fireRoutine;

    private const string FIRE_ANIMATOR_BOOL = "Kindle";

    protected override ActivationResult ActivateInternal()
    {
        if (isActive && SceneManager.inventory.Contains(ItemName.EXTINGUISHER))
        {
            SceneManager.inventory.HandleAnimationItems(true, ItemName.EXTINGUISHER);
            SceneManager.vikingControl.LockControlsBy(this);
            StartCoroutine(ShowActivity(null, null, ItemName.EXTINGUISHER, null, () => {
                SetFire(false);
                SceneManager.inventory.DeselectAnimationItems();
                SceneManager.inventory.Spend(ItemName.EXTINGUISHER);
                SceneManager.vikingControl.UnlockControls(this);
            }, extinguisherSounds));
            return ActivationResult.Successful;
        }

        return ActivationResult.Failed;
    }

    public override ActivationResult Predict()
    {
        if (isActive && SceneManager.inventory.Contains(ItemName.EXTINGUISHER))
        {
            return ActivationResult.Successful;
        }

        return ActivationResult.Failed;
    }

    public override ScriptState SaveToState()
    {
        return new State { isActive = isActive, timer = this.timer};
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        State state = scriptState as State;
        if (state != null)
        {
            this.timer = state.timer;
            SetFire(state.isActive);
            // A fire loaded as out also has its particles cleared, so no leftover flames show.
            if (!state.isActive)
            {
                ClearParticles();
            }
        }
    }

    public void SetFire(bool fire, bool explode = false)
    {
        animator.SetBool(FIRE_ANIMATOR_BOOL, fire);
        // The collider is enabled only while the fire burns, so it can be targeted only then.
        isActive = fire;
        collider.enabled = fire;

        if (isActive)
        {
            if (explode)
            {
                explosion.PlayEffect();
            }

            // Each call with true replaces any running routine, so only one drains the timer.
            if (fireRoutine != null)
            {
                StopCoroutine(fireRoutine);
            }
            fireRoutine = StartCoroutine(FireRoutine());
        }
        else
        {
            // Stops every coroutine this component started, including the countdown.
            StopAllCoroutines();
        }
    }

    System.Collections.IEnumerator FireRoutine()
    {
        // Loops until the timer drops below zero; with timer 10 and no pauses, that takes about 10
        // s. A timer that is already negative raises the event at once.
        while (timer >= 0)
        {
            if (!TimeManager.partialPause.On)
            {
                timer -= Time.deltaTime;
            }
            yield return new WaitForEndOfFrame();
        }

        OnTimerEnded.Invoke();
    }

    private void ClearParticles()
    {
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Clear();
        }
    }

    [System.Serializable]
    class State : ScriptState
    {
        public float timer;
        public bool isActive;
    }

    [ContextMenu("Fire on")]
    private void SetFireOn()
    {
        SetFire(true);
    }
}
