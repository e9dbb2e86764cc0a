/*
 * Drives an animator and one-shot audio for idle, shake and fly-away states, plus random peck and
 * croak clips. Flying away turns on root motion so the animation moves the object, and returning
 * to idle turns it off again.
 */
using UnityEngine;
using System.Collections;

public class CrowLevel4 : MonoBehaviour {

    public Animator animator;

    public AudioSource audioSource;

    public AudioClip[] peckSounds;

    public AudioClip[] croakSounds;

    /// <summary>
    /// Trigger and state share the name, so Shake and IsInScareState refer to the same animator
    /// state.
    /// </summary>
    const string BIRD_SHAKE_ANIMATOR_TRIGGER = "Scare";
    const string BIRD_SCARE_ANIMATOR_STATE = "Scare";


    const string BIRD_FLY_AWAY_ANIMATOR_TRIGGER = "FlyAway";

    const string BIRD_IDLE_ANIMATOR_STATE = "Idle";

    public void PlayRandomPeckSound() {
        // Integer Random.Range excludes its max, so each clip in the array can be picked.
        audioSource.PlayOneShot(peckSounds[Random.Range(0, peckSounds.Length)]);
    }

    public void PlayRandomCroakSound() {
        audioSource.PlayOneShot(croakSounds[Random.Range(0, croakSounds.Length)]);
    }

    public void FlyAway(){
        animator.SetTrigger(BIRD_FLY_AWAY_ANIMATOR_TRIGGER);
        animator.applyRootMotion = true;
        StartCoroutine(FlyAwayRoutine());
    }

    /// <summary>
    /// Three croaks half a second apart, started by FlyAway.
    /// </summary>
    IEnumerator FlyAwayRoutine() {
        PlayRandomCroakSound();
        yield return new WaitForSeconds(0.5f);
        PlayRandomCroakSound();
        yield return new WaitForSeconds(0.5f);
        PlayRandomCroakSound();
    }

    public void PlayIdle() {
        animator.Play(BIRD_IDLE_ANIMATOR_STATE);
        animator.applyRootMotion = false;
    }

    public void Shake()
    {
        animator.SetTrigger(BIRD_SHAKE_ANIMATOR_TRIGGER);
        PlayRandomCroakSound();
    }

    public bool IsInScareState()
    {
        return animator.GetCurrentAnimatorStateInfo(0).IsName(BIRD_SCARE_ANIMATOR_STATE);
    }

    
}
