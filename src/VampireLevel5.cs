/*
 * Drives the vampire encounter. BoardingAttack plays the bats effect and sound for four seconds,
 * then triggers the attack. When the animator's attack state exits, the saved state marks the
 * vampire ready for battle. Activating him then with the second axe in inventory runs the fight
 * dialog, whose finish calls Die: controls lock, the viking takes a battle stance, an ending video
 * plays, and its callback fires the death trigger. Predict uses the same test as ActivateInternal
 * without side effects.
 */
using System;
using System.Collections;
using UnityEngine;

public class VampireLevel5 : ActivatableNPC
{
	public override void Awake()
	{
		base.Awake();
		// Jumps straight to the Hide animator state when the object wakes.
		this.animator.Play(HIDE_ANIMATOR_STATE);
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		this.state = (scriptState as VampireLevel5.State);
	}

	public override ScriptState SaveToState()
	{
		return this.state;
	}

	private void OnEnable()
	{
		// The flag is set from the attack state's exit, so readiness only comes after the attack
		// animation ends.
		this.animator.GetBehaviour<VampireAttackState>().onStateExit += this.VampireAttackFinished;
	}

	private void OnDisable()
	{
	}

	private void Attack()
	{
		this.animator.SetTrigger(ATTACK_ANIMATOR_TRIGGER);
	}

	public void AfterAttackEvents()
	{
		LevelManager.SetFact(Fact.VampireAttack, true, false, null);
	}

	private void VampireAttackFinished()
	{
		this.state.readyForBattle = true;
	}

	protected override ActivationResult ActivateInternal()
	{
		if (this.state.readyForBattle && SceneManager.inventory.Contains(ItemName.AXE2))
		{
			// Cleared first so a second activation cannot restart the fight.
			this.state.readyForBattle = false;
			LevelManager.SetFact(Fact.OpponentFounded, true, false, null);
			// Die is the dialog's finish callback, so the ending sequence starts only after the
			// fight dialog closes.
			DialogManager.RunDialog(FIGHT_FIALOG, null, null, this.Die, DialogVariationType.DEFAULT);
			return ActivationResult.Successful;
		}
		return ActivationResult.Failed;
	}

	[ContextMenu("BoardingAttack")]
	public void BoardingAttack()
	{
		base.StartCoroutine(this.BoardingAttackRoutine());
	}

	private IEnumerator BoardingAttackRoutine()
	{
		this.animator.SetTrigger(BATS_ANIMATOR_TRIGGER);
		this.sound.StartPlayingBatsSound();
		this.batsEffect.Play(true);
		// The bats effect and sound run for four seconds before the attack trigger.
		yield return new WaitForSeconds(4f);
		this.batsEffect.Stop(true);
		this.sound.StopPlayingBatsSound();
		this.Attack();
		yield break;
	}

	/// <summary>
	/// Same condition as ActivateInternal, but it changes no state.
	/// </summary>
	public override ActivationResult Predict()
	{
		if (this.state.readyForBattle && SceneManager.inventory.Contains(ItemName.AXE2))
		{
			return ActivationResult.Successful;
		}
		return ActivationResult.Failed;
	}

	private void RespondToFact(Fact fact)
	{
	}

	private void Die()
	{
		SceneManager.vikingControl.LockControlsBy(this);
		SceneManager.vikingControl.BattleStance(true).Then(delegate
		{
			// The video starts only once the battle stance completes. Its callback then fires the
			// DieFromGun trigger.
			UnityEngine.Object.FindObjectOfType<VideoPlayer>().PlayVideo("Movies/EndingLevel_5_1", true, true, delegate()
			{
				this.animator.SetTrigger(DIE_ANIMATOR_TRIGGER);
			}, true);
		});
	}

	public void AfterDeathEvents()
	{
		LevelManager.Instance.FinishLevelWithEnding(StoryEventName.VampireKilled, true);
	}

	[SerializeField]
	private Animator animator;

	[SerializeField]
	private VampireSound sound;

	[SerializeField]
	private ParticleSystem batsEffect;

	/// <summary>
	/// Returned by reference from SaveToState and replaced by LoadFromState, so readiness carries
	/// across saves.
	/// </summary>
	public VampireLevel5.State state = new VampireLevel5.State();

	private const string ATTACK_ANIMATOR_TRIGGER = "Attack";

	private const string HIDE_ANIMATOR_STATE = "Hide";

	private const string DIE_ANIMATOR_TRIGGER = "DieFromGun";

	private const string FIGHT_FIALOG = "vampireFight";

	private const string BATS_ANIMATOR_TRIGGER = "Bats";

	[Serializable]
	public class State : ScriptState
	{
		public bool readyForBattle;
	}
}
