/*
 * Base class for the level-five Zoye variants. While enabled, it subscribes a virtual fact handler
 * to the level manager, and it shares the animation commands, cannon repair and wound flag.
 * FixCannon clears the gears quest fact and runs the fix dialog. Choosing fix starts a
 * three-second repair pose before the cannon is fixed; choosing gears hands a gear to the
 * inventory's Spend. Predict refuses activation while the Repair bool is on, and subclasses add
 * their own busy check, fact responses and saves.
 */
using System.Collections;
using UnityEngine;

public abstract class ZoyeLevel5 : ActivatableNPC
{
	private void OnEnable()
	{
		LevelManager.Instance.OnFactDone += this.RespondToFact;
	}

	private void OnDisable()
	{
		if (LevelManager.Instance != null)
		{
			LevelManager.Instance.OnFactDone -= this.RespondToFact;
		}
	}

	protected virtual void RespondToFact(Fact fact)
	{
	}

	public void FixCannon(ShipCannon cannon)
	{
		// Cleared before the dialog opens, whatever the player then picks.
		LevelManager.SetFact(Fact.QuestGears, false, false, null);
		DialogManager.RunDialog(FIX_CANNON_DIALOG, delegate(string res)
		{
			if (res == FIX_DIALOG_RES)
			{
				base.StartCoroutine(this.CannonFixRoutine(cannon));
				return;
			}
			if (res == GEARS_DIALOG_RES)
			{
				// The cannon is not fixed on this path.
				SceneManager.inventory.Spend(ItemName.GEAR, true);
			}
		}, null, null, DialogVariationType.DEFAULT);
	}

	private IEnumerator CannonFixRoutine(ShipCannon cannon)
	{
		this.Repair();
		// Repair sets the Repair bool, which makes Predict fail for these three seconds until Idle
		// clears it.
		yield return new WaitForSeconds(3f);
		this.Idle();
		cannon.Fix();
		yield break;
	}

	public override ActivationResult Predict()
	{
		if (this.animator.GetBool(REPAIR_ANIMATOR_BOOL))
		{
			return ActivationResult.Failed;
		}
		return ActivationResult.Successful;
	}

	public void Wound()
	{
		this.isWound = true;
		this.animator.SetTrigger(WOUND_ANIMATOR_TRIGGER);
		LevelManager.SetFact(Fact.ZoyaWound, true, false, null);
	}

	public void Heal()
	{
		this.isWound = false;
		LevelManager.SetFact(Fact.ZoyaSaved, true, false, null);
		LevelManager.SetFact(Fact.ZoyaWound, false, false, null);
		this.animator.SetTrigger(HEAL_ANIMATOR_TRIGGER);
	}

	public void Kill()
	{
		this.animator.SetTrigger(KILL_ANIMATOR_TRIGGER);
	}

	public void Idle()
	{
		// Clearing Repair is what lets Predict succeed again.
		this.animator.SetBool(REPAIR_ANIMATOR_BOOL, false);
		this.animator.SetTrigger(IDLE_ANIMATOR_TRIGGER);
	}

	public void Run()
	{
		this.animator.SetTrigger(RUN_ANIMATOR_TRIGGER);
	}

	public void Climb()
	{
		this.animator.SetTrigger(CLIMB_ANIMATOR_TRIGGER);
	}

	public void Repair()
	{
		this.animator.SetTrigger(IDLE_ANIMATOR_TRIGGER);
		// The bool holds the repair pose and blocks activation until Idle resets it.
		this.animator.SetBool(REPAIR_ANIMATOR_BOOL, true);
	}

	public void SetBusy(bool busy)
	{
		this.isBusy = busy;
	}

	[ContextMenu("PlaceToCannon")]
	public void PlaceToCannon()
	{
		// Snaps to the cannon waypoint and restarts the walker from there.
		base.transform.position = this.cannonPoint.transform.position;
		this.walker.startWayPont = this.cannonPoint;
		this.walker.StartWalk(false);
	}

	[SerializeField]
	private Animator animator;

	[SerializeField]
	protected WayPointWalker walker;

	[SerializeField]
	protected WayPoint cannonPoint;

	/// <summary>
	/// isBusy and isWound are saved and restored through each subclass's own State class.
	/// </summary>
	protected bool isBusy;

	protected bool isWound;

	protected const string BROKEN_CANNON_DIALOG = "zoyeBrokenCannon";

	protected const string FIX_CANNON_DIALOG = "zoyeFixCannon";

	private const string WOUND_ANIMATOR_TRIGGER = "Wound";

	private const string KILL_ANIMATOR_TRIGGER = "Kill";

	private const string HEAL_ANIMATOR_TRIGGER = "Heal";

	private const string RUN_ANIMATOR_TRIGGER = "Run";

	private const string IDLE_ANIMATOR_TRIGGER = "Idle";

	private const string REPAIR_ANIMATOR_BOOL = "Repair";

	private const string CLIMB_ANIMATOR_TRIGGER = "Climb";

	private const string TALK_ANIMATOR_BOOL = "Talk";

	private const string FIX_DIALOG_RES = "fix";

	private const string GEARS_DIALOG_RES = "gears";
}
