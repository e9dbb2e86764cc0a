/*
 * Plays the viking's sounds. Gameplay code calls the public methods; the private ...AnimationEvent
 * handlers have no caller here and can be invoked by name from animation events. Footsteps come
 * from a coroutine that plays a random clip for the surface underfoot every stepInterval, and
 * Update keeps that surface current from the ground check. Thinking sounds become looped snoring
 * while the viking sleeps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VikingSound : CharacterSound {
	[SerializeField] private List<VolumedAudioClip> jumpClips;
    [SerializeField] private List<VolumedAudioClip> attackClips;
    [SerializeField] private List<VolumedAudioClip> challengeClips;
    [SerializeField] private List<VolumedAudioClip> strikeVoiceClips;
	[SerializeField] private VolumedAudioClip electricitySound;
	[SerializeField] private VolumedAudioClip swingVoiceSound;
    [SerializeField] private VolumedAudioClip goodDeathSound;
    [SerializeField] private VolumedAudioClip badDeathSound;
    [SerializeField] private VolumedAudioClip showThoughtCloudSound;
	[SerializeField] private VolumedAudioClip startFlySound;
	[SerializeField] private VolumedAudioClip smileSound;
	[SerializeField] private VolumedAudioClip snoreSound;
	[SerializeField] private VolumedAudioClip itemPickSound;
	[SerializeField] private VolumedAudioClip itemSelectSound;
	[SerializeField] private List<VolumedAudioClip> denialSounds;
	[SerializeField] private VolumedAudioClip wearySound;
	[SerializeField] private VolumedAudioClip fallSound;
	
	/// <summary>
	/// Set by PrepareItemUseSounds. The list is not copied, so the ordered event's removals change
	/// the caller's list.
	/// </summary>
	private List<VolumedAudioClip> itemUseSounds;

	/// <summary>
	/// Seconds between footsteps; 0.25 gives four steps per second.
	/// </summary>
	[SerializeField] private float stepInterval = 0.25f;
	[SerializeField] private float stepVolume = 0.3f;
	[SerializeField] private float hornSoundVolume = 1f;
	[SerializeField] private float potionSoundVolume = 1f;
	
	bool isWalking;
	/// <summary>
	/// Kept so StopStepSounds stops this exact coroutine instance.
	/// </summary>
	IEnumerator stepSoundsCoroutine;
	IEnumerator thinkingSoundsCoroutine;
	StepSurface stepSurface;
	
	public override void Awake() {
		base.Awake();
		SceneManager.vikingSound = this;
	}
	
	public void PlayJumpSound() {
		PlayRandomFromList(jumpClips);
	}
	
	public void PlayAttackSound() {
        PlayRandomFromList(attackClips);
	}
	
	public void PlayChallengeSound() {
		PlayRandomFromList(challengeClips);
	}
	
	public void PlaySmileSound() {
		Play(smileSound);
	}
	
	public void PlayItemPickSound() {
		Play(itemPickSound);
	}
	
	public void PlayItemSelectSound() {
		Play(itemSelectSound);
	}
	
	/// <summary>
	/// The isWalking guard keeps repeat calls from starting a second footstep coroutine.
	/// </summary>
	public void StartStepSounds() {
		if(!isWalking) {
			isWalking = true;
			stepSoundsCoroutine = PlayStepSounds();
			StartCoroutine(stepSoundsCoroutine);
		}
		
	}
	
	public void StopStepSounds() {
		if(isWalking) {
			isWalking = false;
			StopCoroutine(stepSoundsCoroutine);
		}
	}
	
	/// <summary>
	/// StopThinkingSound branches on IsSleeping again, so it must see the same value to stop the
	/// matching sound.
	/// </summary>
	public override void PlayThinkingSound() {

        if (SceneManager.vikingControl.IsSleeping)
        {
            StartPlayingSound(snoreSound.clip, snoreSound.volume, true);
        }
        else
        {
            // A count of int.MaxValue keeps the thinking sounds repeating until stopped.
            thinkingSoundsCoroutine = StartPeriodicSounds(this, 0.5f, thinkingClips, int.MaxValue);
        }
	}
	
	public override void StopThinkingSound() {
        if (SceneManager.vikingControl.IsSleeping)
        {
            StopPlayingSound();
        }
        else
        {
            StopCoroutine(thinkingSoundsCoroutine);
        }
	}
	
	/// <summary>
	/// Takes the StepSurface of the first ground hit, or null when airborne; a null surface mutes
	/// footsteps.
	/// </summary>
	void Update() {
		if (SceneManager.vikingGroundCheck.down.Collided()) {
			stepSurface = SceneManager.vikingGroundCheck.down.results[0].GetComponent<StepSurface>();
		}
		else {
			stepSurface = null;
		}
	}


	void SwingSoundAnimationEvent() {
		PlaySwingSound();
	}

	void HitShoutAnimationEvent() {
		PlayStrikeSound();
	}
	
	void HornSoundAnimationEvent()
	{
		PlayItemSoundOnUse(ItemName.HORN, hornSoundVolume);
	}
	
	void DrinkSoundAnimationEvent() {
		PlayItemSoundOnUse(ItemName.GHOST_POTION, potionSoundVolume);
	}
	
	/// <summary>
	/// Plays a random sound of the item type at the given volume; nothing plays if the type is
	/// missing or has no sounds.
	/// </summary>
	void PlayItemSoundOnUse(ItemName itemName, float itemVolume) {
		var horn = ItemType.getByName(itemName);
			if (horn != null && horn.itemSounds.Count > 0) {
			var itemSounds = horn.itemSounds;
			var maxVol = itemVolume;
			PlayRandomFromList(itemSounds, volume: maxVol);
		}
	}
	
	void PlayStrikeSound()
	{
		PlayRandomFromList(strikeVoiceClips);
	}

	void PlaySwingSound()
	{
		audioSource.PlayOneShot(swingVoiceSound.clip);
	}
	
	public void PlayThinkCloudShowSound()
	{
		audioSource.PlayOneShot(showThoughtCloudSound.clip);
	}
	
	/// <summary>
	/// The clip depends on whether LevelManager treats the recorded death cause as a finishing
	/// ending.
	/// </summary>
	public void PlayDeathSound()
	{
		if (Singleton<LevelManager>.Instance.IsEndingFinishing(GetComponent<VikingDeath>().Cause))
        {
            audioSource.PlayOneShot(goodDeathSound.clip, goodDeathSound.volume);          
        }
        else
        {
            audioSource.PlayOneShot(badDeathSound.clip, badDeathSound.volume);
        }
	}

	public void PlayStartFlyingSound()
	{
		audioSource.PlayOneShot(startFlySound.clip, startFlySound.volume);
	}

	void SigurdSmileAnimationEvent()
	{
		PlaySmileSound();
	}
	
	public void ElectricityOn()
	{
		Play(electricitySound);
	}
	
	public void ElectricityOff()
	{
	}
	
	/// <summary>
	/// The first step plays immediately. isWalking is re-checked after every wait.
	/// </summary>
	IEnumerator PlayStepSounds() {
		
		while (isWalking) {
			if(stepSurface != null)
				PlayRandomFromList(stepSurface.GetSoundsList(), volume: stepVolume);
			
			yield return new WaitForSeconds(stepInterval);
		}
	}
	
	void VikingDenialSoundAnimationEvent()
	{
		PlayDenialSound();
	}
	
	public void PlayDenialSound()
	{
		PlayRandomFromList(denialSounds);
	}
	
	public void PlayWearySound()
	{
		Play(wearySound);
	}
	
	public void PlayFallSound()
	{
		Play(fallSound);
	}
	
	public void PrepareItemUseSounds(List<VolumedAudioClip> sounds) {
		itemUseSounds = sounds;
	}
	
	void ItemUseSoundAnimationEvent() {
        if (itemUseSounds != null)
        {
            PlayRandomFromList(itemUseSounds);
        }
	}

    /// <summary>
    /// Each call plays the front sound and removes it, so events step through the list in order.
    /// With three sounds, the fourth event does nothing, and a null at the front stops all
    /// playback.
    /// </summary>
    void ItemUseOrederedSoundAnimationEvent()
    {
        if (itemUseSounds != null && itemUseSounds.Count > 0 && itemUseSounds[0] != null){
            Play(itemUseSounds[0]);
            itemUseSounds.RemoveAt(0);
        }
    }
}
