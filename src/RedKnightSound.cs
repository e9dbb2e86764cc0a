/*
 * Red knight sounds: an animation event plays a random step clip from the list, and Level 2's
 * bridge trigger calls PlayFallSound for the single fall clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class RedKnightSound : Sound {
    [SerializeField] private List<VolumedAudioClip> redKnightStepSounds;
    [SerializeField] private VolumedAudioClip fallSound;

    void PlayStepSoundsAnimationEvent() {
        PlayRandomFromList(
            redKnightStepSounds,
            null
        );
    }

    public void PlayFallSound() {
        Play(fallSound);
    }
}
