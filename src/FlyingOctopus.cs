/*
 * Plays a one-shot flying octopus. The object hides itself on Awake. PlayAnimation shows it, plays
 * its audio, fires Fly after 1.8 seconds, and hides it again three seconds later.
 */
using UnityEngine;
using System.Collections;

public class FlyingOctopus : MonoBehaviour
{
   public Animator animator;
   public AudioSource audioSource;

   const string FLY_ANIMATOR_TRIGGER = "Fly";

   void Awake()
   {
      gameObject.SetActive(false);
   }

   [ContextMenu("PlayAnimation")]
   public void PlayAnimation()
   {
      // Activated first, because Unity can't start a coroutine on an inactive GameObject.
      gameObject.SetActive(true);
      // Clearing earlier runs makes a repeated call restart the timing, so an older routine can't
      // hide the object partway through.
      StopAllCoroutines();
      StartCoroutine(PlayAnimationRoutine());
   }

   IEnumerator PlayAnimationRoutine()
   {
      audioSource.Play();
      yield return new WaitForSeconds(1.8f);
      animator.SetTrigger(FLY_ANIMATOR_TRIGGER);
      yield return new WaitForSeconds(3f);
      gameObject.SetActive(false);
   }
}
