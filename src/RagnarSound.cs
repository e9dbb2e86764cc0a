/*
 * Ragnar's character sound, registered statically by the last instance to wake. The crash clip
 * plays from an animation event, the thinking sound plays a random clip from the list, and
 * stopping it does nothing.
 */
using UnityEngine;

public class RagnarSound : CharacterSound
{
    public static RagnarSound instance;

    public AudioClip crash;

    public override void Awake()
    {
        base.Awake();
        instance = this;
    }

    public void CrashAnimationEvent()
    {
        Play(crash, 1);
    }

    public override void PlayThinkingSound()
    {
        PlayRandomFromList(thinkingClips, null);
    }

    public override void StopThinkingSound()
    {
    }
}
