/*
 * Provides sound hooks for the enemy ship's animation events: a random clip from damageSounds for
 * a hit, and destroyingSound for the destruction.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyShipSounds : Sound
{
   public List<AudioClip> damageSounds;
   public AudioClip destroyingSound;

   public void PlayDamageSoundAnimationEvent()
   {
      PlayRandomFromList(damageSounds);
   }

   public void PlayDestroyingSoundAnimationEvent()
   {
      Play(destroyingSound);
   }
}
