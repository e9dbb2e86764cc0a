using UnityEngine;

/// <summary>
/// Plays the hero's spoken lines and registers itself with SceneManager.
/// </summary>
public class VikingSpeachSound : Sound {

	public override void Awake() {
		base.Awake();
		SceneManager.vikingSpeachSound = this;
	}
	
	/// <summary>
	/// Clips with no audio are skipped. The background music is faded for the full length of the
	/// clip.
	/// </summary>
	public void PlayIWillTellYouSound(VolumedAudioClip voiceClip) {
		if(voiceClip.clip != null){
			StartPlayingSound(voiceClip.clip, voiceClip.volume, false);
			Singleton<AudioManager>.Instance.FadeWhenTalk(voiceClip.clip.length);	//The volume of background is too loud, so fade the volume...
		}
	}
	
	public bool IsVikingSpeaking() {
		return audioSource.isPlaying;
	}
	
	public void StopSpeachSound() {
		StopPlayingSound();
	}
	

}
