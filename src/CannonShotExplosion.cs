/*
 * Plays a delayed cannon shot. PlayEffect starts a coroutine that waits delay seconds, then plays
 * a random clip from shotSounds and fires the Shot trigger.
 */
using System.Collections;
using UnityEngine;
using HoraceEngine;

public class CannonShotExplosion : DieWithGloryScript
{
   public AudioSource audioSource;
   public AudioClip[] shotSounds;
   public Animator animator;
   public float delay;

   const string SHOT_ANIMATION_TRIGGER = "Shot";

   protected override void LoadFromState(ScriptState scriptState)
   {
      // Nothing is stored; restoring state only cancels a shot that is still waiting.
      StopAllCoroutines();
   }

   [ContextMenu("Play effect")]
   public void PlayEffect()
   {
      StartCoroutine(PlayEffectRoutine());
   }

   IEnumerator PlayEffectRoutine()
   {
      yield return new WaitForSeconds(delay);

      // The integer Random.Range excludes its maximum, so with three clips the index is 0, 1 or 2;
      // an empty array would make the index out of range.
      audioSource.PlayOneShot(shotSounds[Random.Range(0, shotSounds.Length)]);
      animator.SetTrigger(SHOT_ANIMATION_TRIGGER);
   }
}
