/*
 * Plays the Valhalla scene when the viking's death cause is one of two ending deaths. TrackGhost
 * switches music and detaches the level manager's status UI, fail reload and camera snap handlers.
 * It then moves this object above the ghost and flies the ghost in two legs, starting the animator
 * between them. EndAnimation either runs closeAction or reloads the checkpoint and sends the ghost
 * back to revive the viking. It re-attaches handlers in both cases, so it must follow TrackGhost.
 */
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

public class FlyToValhallaLevel3 : FlyToValhallaBase
{
	public FlyToValhallaLevel3() :
		base()
	{
	}

	protected override bool IsEndingDeath(StoryEventName deathEvent)
	{
		// Any other cause makes WillShowValhalla false, and TrackGhost then only stores the ghost.
		return deathEvent == StoryEventName.KilledByGreenKnightInFightVariation1 || deathEvent == StoryEventName.KilledByGreenKnightInFightVariation2;
	}

	void RunAnimation()
	{
		this.animator.SetTrigger(OPEN_ANIMATOR_TRIGGER);
		// The glory flag is set alongside the open trigger so the opening animation can branch on
		// isGloryDeath.
		this.animator.SetBool(GLORY_ANIMATOR_BOOL, this.isGloryDeath);
	}

	public override bool WillShowValhalla()
	{
		return this.IsEndingDeath(vikingDeath.Cause);
	}

	protected override void TrackGhost(VikingGhost vikingGhost)
	{
		this.ghost = vikingGhost;
		if (this.WillShowValhalla())
		{
			// Initial state
			Show();
			levelMusicSource.Stop();
			this.PlayDieMusic();
			// These handlers stay off while the sequence plays. EndAnimation adds the fail handler
			// back in every case, but the status UI and camera handlers only when closeAction is
			// null.
			Singleton<LevelManager>.Instance.OnLevelCompletionStatusChecked -= Singleton<UIManager>.Instance.ShowStatusUIWithDefaultAnimation;

			Singleton<LevelManager>.Instance.OnLevelFinishedWithFail -= Singleton<LevelManager>.Instance.LoadCheckpointWithoutSceneReloading;
			Debug.Log("LevelManager.Instance.OnLevelFinishedWithFail -= LevelManager.Instance.LoadCheckpointWithoutSceneReloading");
			Singleton<LevelManager>.Instance.OnCheckPointLoaded -= camera.PlaceToFollowedObject;
			// Change camera settings
			this.transform.position = new Vector3(ghost.transform.position.x, ghost.transform.position.y + 35, this.transform.position.z);

			// The camera holds still for two seconds before it starts following the ghost.
			StartCoroutine(CameraFollowDelay());

			// Fly to the desired position. The ghost's mask should be out of the screen
			this.ghost.FlyTo(this.ghostPrePosition.transform.position, () =>
			{
				// When it got to this point -> fire the animation
				this.RunAnimation();

				// Fly to next position while animating
				this.ghost.FlyTo(this.ghostPosition.transform.position, () =>
				{
					// Change ghost's parent to animated pos
					this.ghost.transform.SetParent(this.ghostPosition.transform);
					}, 0f);
				}, 0f);
		}
	}

	private IEnumerator CameraFollowDelay()
	{
		yield return new WaitForSeconds(2f);
		this.cameraOrderSetter.Value = new CameraOrder(this.ghost.transform, 1f);
		this.camera.ChangeOffsetSmoothly(CAMERA_OFFSET, 1f);
	}

	/// <summary>
	/// Swaps level music for the die music, then after two seconds restores the level music and
	/// reloads the checkpoint in place.
	/// </summary>
	IEnumerator GhostFlyUp()
	{
		this.levelMusicSource.Stop();
		this.PlayDieMusic();

		yield return new WaitForSeconds(2f);

		this.audioSource.Stop();
		this.levelMusicSource.Play();

		Debug.Log("FlyToValhallaLevel3.GhostFlyUp() manual call LevelManager.Instance.LoadCheckpointWithoutSceneReloading");

		Singleton<LevelManager>.Instance.LoadCheckpointWithoutSceneReloading();
	}

	protected override void EndAnimation()
	{
		if (this.closeAction != null)
		{
			this.closeAction();
		}
		else
		{
			// The revive music starts before the checkpoint reload, and the ghost's trip back ends
			// by restoring the level music.
			this.PlayReviveMusic();
			// Viking Reviving 
			this.LoadCheckpontWithoutRevive();

			// Scene back
			Singleton<LevelManager>.Instance.OnLevelCompletionStatusChecked += Singleton<UIManager>.Instance.ShowStatusUIWithDefaultAnimation;
			Singleton<LevelManager>.Instance.OnCheckPointLoaded += camera.PlaceToFollowedObject;
			// Viking Lays Down
			viking.LieDown(true);
			// Camera back
			camera.ChangeOffsetSmoothly(Vector2.zero, 1f);
			// Send ghost to Viking
			SendGhostToViking();
		}

		Singleton<LevelManager>.Instance.OnLevelFinishedWithFail += Singleton<LevelManager>.Instance.LoadCheckpointWithoutSceneReloading;
		Debug.Log("LevelManager.Instance.OnLevelFinishedWithFail += LevelManager.Instance.LoadCheckpointWithoutSceneReloading");
	}

	/// <summary>
	/// Flash and Revive are unhooked so the reload moves the viking back without flashing or
	/// reviving it. Reviving happens later, when the ghost arrives. The unhooking only covers
	/// events raised before the handlers are added back below.
	/// </summary>
	private void LoadCheckpontWithoutRevive()
	{
		FlashEffect flashEffect = UnityEngine.Camera.main.GetComponent<FlashEffect>();
		Singleton<LevelManager>.Instance.OnCheckPointStartLoad -= flashEffect.Flash;
		Singleton<LevelManager>.Instance.OnCheckPointLoaded -= vikingDeath.Revive;
		Debug.Log("FlyToValhallaLevel3.LoadCheckpontWithoutRevive() manual call LevelManager.Instance.LoadCheckpointWithoutSceneReloading");
		Singleton<LevelManager>.Instance.LoadCheckpointWithoutSceneReloading();
		Singleton<LevelManager>.Instance.OnCheckPointLoaded += vikingDeath.Revive;
		Singleton<LevelManager>.Instance.OnCheckPointStartLoad += flashEffect.Flash;
	}

	private void SendGhostToViking()
	{
		// The ghost is taken off the animated parent so it flies in world space toward the
		// viking's current position.
		this.ghost.transform.SetParent(null);

		FlashEffect flashEffect = UnityEngine.Camera.main.GetComponent<FlashEffect>();

		// The fast speed is undone by ResetSpeed once the ghost arrives.
		ghost.speed = 15f;

		flashEffect.FadeIn(0.5f);
		this.ghost.FlyTo(viking.transform.position, () =>
			{
				this.levelMusicSource.Play();
				// When the ghost arrives, it goes back to the pool, the viking revives, the scene
				// hides and a flash plays if the camera has a FlashEffect.
				PoolManager.ReturnGameObject(this.ghost.gameObject);
				this.ReviveViking();
				this.Hide();
				this.audioSource.Stop();
				this.ghost.ResetSpeed();

				if (flashEffect != null)
				{
					flashEffect.Flash();
				}
			}, 4f);
	}

	void ReviveViking()
	{
		vikingDeath.Revive();

		// The camera goes back to the viking's stored order after revival.
		this.cameraOrderSetter.Value = this.cameraToViking;
	}

	void PlayIconSoundAnimationEvent()
	{
		// PlayOneShot layers the sound over the clip already playing on audioSource rather than
		// replacing it.
		this.audioSource.PlayOneShot(this.iconSound, this.iconSoundVolume);
	}

	void PlayCheckSoundAnimationEvent()
	{
		this.audioSource.PlayOneShot(this.checkSound);
	}

	void PlayGatesSoundAnimationEvent()
	{
		this.audioSource.PlayOneShot(this.gates);
	}

	void HideGhostAnimationEvent()
	{
		this.ghost.Dissappear();
		this.ghost.speed = 1.5f;
		// The ghost drifts slowly to the gates with no callback, while the camera switches to
		// stopCamera.
		this.ghost.FlyTo(this.ghostGatesPosition.transform.position, null, 0f);

		this.cameraOrderSetter.Value = stopCamera;

	}

	void PlayDieMusic()
	{
		// Die and revive music share one source, so starting one replaces the other.
		this.audioSource.clip = this.flyUpMusic;
		this.audioSource.Play();
	}

	void PlayReviveMusic()
	{
		this.audioSource.clip = this.flyDownMusic;
		this.audioSource.Play();
	}
}
