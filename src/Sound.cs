/*
 * Base sound component around the object's required AudioSource, offering one-shot, random,
 * promise-returning, periodic and looped playback. Random picks can exclude one clip, which the
 * periodic loop uses so the same clip does not play twice in a row. Looped playback changes the
 * source's volume, and StopPlayingSound restores the volume read in Awake.
 */
using System.Collections;
using RSG;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class Sound : DieWithGloryScript {

	protected AudioSource audioSource;
    protected float defaultVolume;

	public override void Awake () {
	    base.Awake ();
		audioSource = GetComponent<AudioSource> ();
        // Stored so StopPlayingSound can undo the volume StartPlayingSound sets.
        defaultVolume = audioSource.volume;
	    
	}
	


    public AudioClip PlayRandomFromList (List<AudioClip> list, AudioClip except = null, float volume = 1f) {
		AudioClip clip = null;
        clip = list.GetRandomValue(except);
        Play(clip, volume);
		return clip;
	}
    public VolumedAudioClip PlayRandomFromList(List<VolumedAudioClip> list, VolumedAudioClip except = null)
    {
        VolumedAudioClip clip = null;
        clip = list.GetRandomValue(except);
        Play(clip);
        return clip;
    }

    public IPromise PlayRandomFromListWithPromise (List<VolumedAudioClip> list, VolumedAudioClip except = null) {
        VolumedAudioClip clip = null;
        clip = PlayRandomFromList(list, except);
        return TimeManager.Wait(clip.clip.length);
    }

    protected void Play(VolumedAudioClip clip) {
        Play(clip.clip, clip.volume);
    }

    protected void Play(AudioClip audioClip, float volume = 1f) {
        audioSource.PlayOneShot(audioClip, volume);
    }



    /// <summary>
    /// Runs on the caster rather than on this component, and returns the enumerator that was
    /// started.
    /// </summary>
    protected IEnumerator StartPeriodicSounds(MonoBehaviour caster, float pause, List<VolumedAudioClip> list, int maxCnt = int.MaxValue) {
        var ienum = PlayPeriodicSounds(list, pause, maxCnt);
        caster.StartCoroutine(ienum);
        return ienum;
    }

    protected void EndPeriodicSounds(MonoBehaviour caster)
    {
        // Stops every coroutine on the caster, not only the periodic sounds.
        caster.StopAllCoroutines();
    }

    IEnumerator PlayPeriodicSounds(List<VolumedAudioClip> list, float pause, int maxCnt = int.MaxValue) {
        if (list.Count == 0)
        {
            yield break;
        }

        VolumedAudioClip last = null;
        int cnt = 0;

        while (true)
        {
            last = PlayRandomFromList(list, last);
            cnt++;
            // maxCnt counts plays: with maxCnt 3, three clips play and the loop waits only between
            // them.
            if (cnt >= maxCnt)
                yield break;

            float length = last.clip.length;
            // The next clip starts pause seconds after this one ends; e.g. a 2 s clip with pause 1
            // gives 3 s between starts.
            yield return new WaitForSeconds(length + pause);
        }
    }

    protected IPromise PlayWithPromise(AudioClip clip, float volume = 1f)
    {
        Play(clip, volume);
        return TimeManager.Wait(clip.length);
    }

    protected void StartPlayingSound(AudioClip  clip, float volume = 1f, bool looped = true)
    {

        audioSource.clip = clip;
        audioSource.volume = volume;
        audioSource.loop = looped;
        audioSource.Play();
    }

    protected void StartPlayingSound(VolumedAudioClip sound, bool looped = true)
    {
        StartPlayingSound(sound.clip, sound.volume, looped);
    }

    protected void StopPlayingSound()
    {
        audioSource.Stop();
        audioSource.clip = null;
        this.audioSource.volume = defaultVolume;
    }
}
