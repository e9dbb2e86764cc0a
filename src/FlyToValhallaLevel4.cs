/*
 * Plays the Valhalla scene for two death causes. Here the ghost is halted and parented to its
 * animated position at once instead of flying there. Init picks the weapon and opponent icons and
 * stores the close action. Public methods drive the ray effects and Hilda's pull animation.
 * EndAnimation re-attaches the fail handler at once and runs the close action two seconds later.
 */
using System;
using System.Collections;
using Spine.Unity;
using UnityEngine;

public class FlyToValhallaLevel4 : FlyToValhallaBase
{
	/// <summary>
	/// The ray has its own source, so its loop does not interrupt the music on audioSource.
	/// </summary>
	public AudioSource rayAudio;

	public AudioClip unstuckSound;

	public HildaLevel4 hilda;

	[SerializeField]
	private ParticleSystem rayParticles;
	[SerializeField]
	private CameraBoundsSwitcher cameraBoundsSwitcher;

	public FlyToValhallaLevel4() :
		base()
	{
	}

	protected override bool IsEndingDeath(StoryEventName deathEvent)
	{
		return deathEvent == StoryEventName.HerbivorousJabberWocky || deathEvent == StoryEventName.PredatorJabberWocky;
	}

	void RunAnimation()
	{
		this.animator.SetTrigger(OPEN_ANIMATOR_TRIGGER);
	}

	public override void Init(bool weaponFounded, bool opponentFounded, bool vikingDie, Action endAction)
	{
		// If the selected item is a weapon, its icon is shown; otherwise the level's default
		// weapon icon is.
		if (SceneManager.inventory.SelectedItem != null && SceneManager.inventory.SelectedItem.itemType.isWeapon)
		{
			weapon.sprite = SceneManager.inventory.SelectedItem.itemType.weaponIcon;
		}
		else
		{
			weapon.sprite = Singleton<LevelManager>.Instance.levelModel.defaultWeapon.weaponIcon;
		}
		EnemyName enemyName = UnityEngine.Object.FindObjectOfType<EnemyName>();
		if (enemyName != null)
		{
			// The icon path uses the name of the first EnemyName object found. A missing resource
			// loads as null and leaves the opponent sprite empty.
			opponent.sprite = Resources.Load<Sprite>("UI/EnemyIcons/" + enemyName.name);
		}
		this.closeAction = endAction;
	}

	public void TurnRayOn()
	{
		this.rayAudio.Play();
		this.rayParticles.Play(true);
	}

	public void TurnRayOff()
	{
		this.rayAudio.Stop();
		// The one-shot still plays after Stop, so the loop ends and the release sound follows.
		this.rayAudio.PlayOneShot(unstuckSound);
		this.rayParticles.Stop(true);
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
			// Detached handlers match the level 3 scene. EndAnimation here restores only the fail
			// handler.
			Singleton<LevelManager>.Instance.OnLevelCompletionStatusChecked -= Singleton<UIManager>.Instance.ShowStatusUIWithDefaultAnimation;

			Singleton<LevelManager>.Instance.OnLevelFinishedWithFail -= Singleton<LevelManager>.Instance.LoadCheckpointWithoutSceneReloading;
			Debug.Log("LevelManager.Instance.OnLevelFinishedWithFail -= LevelManager.Instance.LoadCheckpointWithoutSceneReloading");
			Singleton<LevelManager>.Instance.OnCheckPointLoaded -= camera.PlaceToFollowedObject;
			// Change camera settings
			this.transform.position = new Vector3(ghost.transform.position.x, ghost.transform.position.y + 35, this.transform.position.z);

			// Stopping the ghost and parenting it right away makes it follow the animated position
			// from the first frame.
			this.ghost.StopFly();
			this.ghost.gameObject.transform.SetParent(this.ghostPosition.transform);

			StartCoroutine(CameraFollowDelay());

			RunAnimation();
		}
	}

	public void HildaPullAnimation()
	{
		this.hilda.Pull(true);
	}

	public void HildaFlyAnimation()
	{
		this.hilda.Pull(false);
	}

	private IEnumerator CameraFollowDelay()
	{
		yield return new WaitForSeconds(2f);
		this.cameraOrderSetter.Value = new CameraOrder(this.ghost.transform, 1f);
		this.camera.ChangeOffsetSmoothly(CAMERA_OFFSET, 1f);
		// The camera bounds are switched after the camera retargets to the ghost and its offset
		// begins to change.
		cameraBoundsSwitcher.Switch(true);
	}

	protected override void EndAnimation()
	{
		StartCoroutine(EndAnimationRoutine());

		// The fail handler comes back immediately, before the delayed close action runs.
		Singleton<LevelManager>.Instance.OnLevelFinishedWithFail += Singleton<LevelManager>.Instance.LoadCheckpointWithoutSceneReloading;
	}

	private IEnumerator EndAnimationRoutine()
	{
		// The two-second wait separates the end of the animation from the close action.
		yield return new WaitForSeconds(2f);
		if (this.closeAction != null)
		{
			this.closeAction();
		}
		else
		{
			Debug.Log("No close actions!");
		}
	}

	void PlayIconSoundAnimationEvent()
	{
		// The one-shot layers over the music already playing on audioSource.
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

	void PlayDieMusic()
	{
		// Die and revive music share audioSource, so each replaces the other's clip.
		this.audioSource.clip = this.flyUpMusic;
		this.audioSource.Play();
	}

	void PlayReviveMusic()
	{
		this.audioSource.clip = this.flyDownMusic;
		this.audioSource.Play();
	}
}
