/*
 * Provides sound hooks for the captain's animation events. Drinking and eating play their clips
 * through the base Play at full volume. Sleeping is set as the source's own clip and played, and
 * the stop event clears it.
 */
using UnityEngine;

public class CaptainSounds : Sound
{
   public AudioClip eatingSound;
   public AudioClip drinkingSound;
   public AudioClip sleepingSound;


   public void PlayDrinkingSoundAnimationEvent()
   {
      Play(drinkingSound, 1.0f);
   }

   public void PlayEatingSoundAnimationEvent()
   {
      Play(eatingSound, 1.0f);
   }

   public void PlaySleepingSoundAnimationEvent()
   {
      audioSource.clip = sleepingSound;
      audioSource.Play();
   }

   public void StopSleepingSoundAnimationEvent()
   {
      // The clip is cleared only if sleeping is still the assigned clip, so a different clip set
      // since is left in place.
      if (audioSource.clip == sleepingSound)
      {
         audioSource.clip = null;
      }
   }
}
