/*
 * A command that plays a random clip from the list through the viking's VikingSound and continues
 * either right away or after the sound ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RSG;

public class PlaySoundCommand : CommandAction
{
    public List<VolumedAudioClip> clips;
    public bool waitForSoundFinish = false;

    VikingSound vikingSound;

    void Awake()
    {
        // Looked up once in Awake, so a VikingSound added later is not seen.
        vikingSound = SceneManager.viking.GetComponent<VikingSound>();
    }

    protected override void DoInternal(Action then)
    {
        // Each branch calls the continuation, so a missing VikingSound still lets the chain go on.
        if (vikingSound != null)
        {
            if (waitForSoundFinish)
            {
                // The chain waits here until the returned promise resolves.
                vikingSound.PlayRandomFromListWithPromise(clips).Then(() => then());
            }
            else
            {
                vikingSound.PlayRandomFromList(clips);
                then();
            }
        }
        else
        {
            then();
        }
    }

}
