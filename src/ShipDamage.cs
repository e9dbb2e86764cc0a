/*
 * Plays a hit effect after a configurable delay: a random clip from damageSounds and the Damage
 * animator trigger.
 */
using System.Collections;
using UnityEngine;
using System;

public class ShipDamage : DieWithGloryScript
{
    public AudioSource audioSource;
    public AudioClip[] damageSounds;
    public Animator animator;

    public float delay;
    
    private const string SHOT_ANIMATION_TRIGGER = "Damage";

    protected override void LoadFromState(ScriptState scriptState)
    {
        // Loading a state cancels any effect still waiting out its delay.
        StopAllCoroutines();
    }

    [ContextMenu("Play effect")]
    public void PlayEffect()
    {
        StartCoroutine(PlayEffectRoutine());
    }

    private IEnumerator PlayEffectRoutine()
    {
        yield return new WaitForSeconds(delay);
        // The integer Range excludes its upper bound, so any index from 0 to Length − 1 can be
        // picked.
        audioSource.PlayOneShot(damageSounds[UnityEngine.Random.Range(0, damageSounds.Length)]);
        animator.SetTrigger(SHOT_ANIMATION_TRIGGER);
    }
}
