/*
 * Runs the warlock's encounter and its two endings. BoardingAttack plays the spell sound and the
 * teleport trigger, waits two seconds, records that he has jumped off, and attacks the target. He
 * first turns toward the target; the attack animation event then plays the soul-steal effect and
 * raises the attack fact. Once he has jumped off, activating him with the second axe opens the
 * fight dialog, and its result picks Break or Fight. Each passes a declared story event check,
 * locks controls, takes a battle stance and plays an ending video before an animator trigger.
 */
using System;
using System.Collections;
using UnityEngine;

public class WarlockLevel5 : ActivatableNPC
{
	public bool Drunk { get; private set; }

	public override void Awake()
	{
		base.Awake();
		this.animator.Play(HIDE_ANIMATOR_STATE);
	}

	protected override ActivationResult ActivateInternal()
	{
		if (this.state.isJumpedOff && SceneManager.inventory.Contains(ItemName.AXE2))
		{
			LevelManager.SetFact(Fact.OpponentFounded, true, false, null);
			// The result callback stores the player's choice here for the finish callback to read.
			string dialogResult = string.Empty;
			DialogManager.RunDialog(FIGHT_FIALOG, delegate(string res)
			{
				dialogResult = res;
			}, null, delegate()
			{
				// Any result other than break or fight, including an empty one, closes the dialog
				// with no ending.
				if (dialogResult == BREAK_DIALOG_RES)
				{
					this.Break();
					return;
				}
				if (dialogResult == FIGHT_DIALOG_RES)
				{
					this.Fight();
				}
			}, DialogVariationType.DEFAULT);
			// Reports Dialog rather than Successful, the same value Predict gives for this case.
			return ActivationResult.Dialog;
		}
		ActivationResult result = ActivationResult.Failed;
		return result;
	}

	public override ActivationResult Predict()
	{
		if (this.state.isJumpedOff && SceneManager.inventory.Contains(ItemName.AXE2))
		{
			return ActivationResult.Dialog;
		}
		return ActivationResult.Failed;
	}

	public void Laugh()
	{
		this.animator.SetTrigger(LAUGH_ANIMATOR_TRIGGER);
	}

	public override ScriptState SaveToState()
	{
		return this.state;
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		this.state = (scriptState as WarlockLevel5.State);
	}

	[ContextMenu("Test attack")]
	public void BoardingAttack()
	{
		base.StartCoroutine(this.BoardingAttackRoutine());
	}

	private IEnumerator BoardingAttackRoutine()
	{
		this.audioSource.PlayOneShot(this.spellSound);
		this.animator.SetTrigger(TELEPORT_ANIMATOR_TRIGGER);
		yield return new WaitForSeconds(2f);
		// Set only after the two-second teleport wait. This flag is what allows activation.
		this.state.isJumpedOff = true;
		this.Attack();
		yield break;
	}

	public void Attack()
	{
		// Faces the target before the attack trigger so the animation plays toward it.
		this.FlipToTarget(this.target.gameObject);
		this.animator.SetTrigger(ATTACK_ANIMATOR_TRIGGER);
	}

	private void AttackAnimationEvent()
	{
		// The effect and the attack fact need a target, but the spell sound plays either way.
		if (this.target != null)
		{
			this.stealSoulEffect.PlayEffect(this.target.gameObject);
			LevelManager.SetFact(Fact.WarlockAttacked, true, false, null);
		}
		this.audioSource.PlayOneShot(this.spellSound);
	}

	private void FlipToTarget(GameObject targ)
	{
		Vector3 toTarget = targ.transform.position - base.transform.position;
		// Scaling by Vector2.left keeps only the negated horizontal distance. For a target 5 units
		// to the right, normalizing gives (-1,0,0).
		Vector3 facingDirection = Vector3.Scale(toTarget, Vector2.left).normalized;
		facingDirection = Vector3.Scale(facingDirection, base.transform.localScale);
		// With scale (1,1,1), facing (-1,0,0) differs from right (1,0,0), so x scale becomes -1. A
		// second call then gives facing (1,0,0), and no flip happens.
		if (base.transform.right != facingDirection)
		{
			base.transform.localScale = Vector3.Scale(base.transform.localScale, new Vector3(-1f, 1f, 1f));
		}
	}

	private void Fight()
	{
		// Checks WarlockFight with the staff-broken fail. Break checks WarlockStaffBroken with the
		// fight fail instead.
		if (!LevelManager.Instance.CheckDeclaredEvent(TriggerName.Warlock, StoryEventName.WarlockFight, Fail.WARLOCK_STAFF_BROKEN, false, null))
		{
			return;
		}
		SceneManager.vikingControl.LockControlsBy(this);
		SceneManager.vikingControl.BattleStance(true).Then(delegate
		{
			UnityEngine.Object.FindObjectOfType<VideoPlayer>().PlayVideo("Movies/EndingLevel_5_3", true, true, delegate()
			{
				this.animator.SetTrigger(ATTACKED_TRIGGER);
			}, true);
		});
	}

	[ContextMenu("Break Staff")]
	private void Break()
	{
		if (!LevelManager.Instance.CheckDeclaredEvent(TriggerName.Warlock, StoryEventName.WarlockStaffBroken, Fail.WARLOCK_FIGHT, false, null))
		{
			return;
		}
		SceneManager.vikingControl.LockControlsBy(this);
		SceneManager.vikingControl.BattleStance(true).Then(delegate
		{
			UnityEngine.Object.FindObjectOfType<VideoPlayer>().PlayVideo("Movies/EndingLevel_5_2", true, true, delegate()
			{
				this.animator.SetTrigger(BROKE_STAFF_TRIGGER);
			}, true);
		});
	}

	/// <summary>
	/// The ending arrives as the argument, so both ending animations can share this one handler.
	/// </summary>
	private void FinishLevelAnimationEvent(StoryEventName endingName)
	{
		LevelManager.Instance.FinishLevelWithEnding(endingName, true);
	}

	[SerializeField]
	private AudioSource audioSource;

	[SerializeField]
	private AudioClip spellSound;

	[SerializeField]
	private Animator animator;

	[SerializeField]
	private StealSoulEffect stealSoulEffect;

	[SerializeField]
	private ZoyeLevel5 target;

	public WarlockLevel5.State state = new WarlockLevel5.State();

	private const string TALK_ANIMATOR_BOOL = "Talk";

	private const string LAUGH_ANIMATOR_TRIGGER = "Laugh";

	private const string ATTACK_ANIMATOR_TRIGGER = "Attack";

	private const string TELEPORT_ANIMATOR_TRIGGER = "Teleport";

	private const string HIDE_ANIMATOR_STATE = "Hide";

	private const string BROKE_STAFF_TRIGGER = "StaffBroken";

	private const string ATTACKED_TRIGGER = "Attacked";

	private const string FIGHT_FIALOG = "warlockFight";

	private const string BREAK_DIALOG_RES = "break";

	private const string FIGHT_DIALOG_RES = "fight";

	[Serializable]
	public class State : ScriptState
	{
		public bool isJumpedOff;
	}
}
