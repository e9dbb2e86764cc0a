/*
 * Drives the player viking. Point-and-click and jump input become a walk command, a tap on an
 * activatable object, or a jump request. Lying, standing, teleport, electricity, smile, denial and
 * battle-stance animations are played through Animator triggers and bools. Most timed actions lock
 * controls keyed by this object and unlock them after a fixed wait, using either coroutines or
 * TimeManager.Wait promises. Teleport and battle-stance promises are resolved by animator state
 * behaviours hooked in Start. Facing and the bodiless deadline are kept in VikingControlState, so
 * a loaded state can resume an unfinished bodiless period.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using RSG;

/// <summary>
/// The base class supplies moveCommand, wantJump, IsLocked, ResetControls and the
/// LockControlsBy/UnlockControls pair used below.
/// </summary>
public class VikingControl : CharacterController
{
	[HideInInspector]
	public Character character;
	/// <summary>
	/// Layers probed at a clicked point; a collider there carrying ActivatableAction is tapped
	/// instead of walking to it.
	/// </summary>
	public LayerMask isItem;
	private Animator animator;
	[HideInInspector]
	public ItemUseAnimationSelector itemUseAnimationSelector;
	/// <summary>
	/// Only plays the lying animation in Awake; isLying stays false, so StandUp does nothing until
	/// LieDown has run.
	/// </summary>
	public bool lieAtAwake;
	[HideInInspector]
	public CharacterLayerChanger layerChanger;
	public VikingRevival vikingRevival;
	public VikingAnimation vikingAnimation;
	public VikingControlState state;
	private FacingFlipper facingFlipper;
	/// <summary>
	/// Guards LieDown and both stand-up paths. It is set in LieDown and cleared only after the
	/// 3-second stand-up wait.
	/// </summary>
	private bool isLying;
	//the name of trigger in animator
	private const string ATTACK_ANIMATOR_TRIGGER = "Attack";
	
	private const string LIE_DOWN_ANIMATOR_TRIGGER = "LieDown";
	
	private const string STAND_UP_ANIMATOR_TRIGGER = "StandUp";
	
	/// <summary>
	/// A state name rather than a trigger: Animator.Play switches to it at once, with no
	/// transition.
	/// </summary>
	private const string LYING_ANIMATOR_STATE = "player_lie_idle";
	
	private const string SMILE_ANIMATOR_TRIGGER = "Smile";
	
	private const string ITEM_ACTION_ANIMATOR_TRIGGER = "UseItem";
	
	private const string CHALLENGE_ANIMATOR_TRIGGER = "Challenge";
	
	private const string VOLTAGE_ANIMATOR_BOOL = "Voltage";
	
	private const string DENIAL_ANIMATOR_TRIGGER = "Denial";

	private const string ENTER_TELEPORT_TRIGGER = "Teleport";
	
	private const string BODILESS_BOOL = "Bodiless";

	public GameObject smokeCloud;
	
	/// <summary>
	/// Pending promise from EnterTeleport, resolved and cleared when the animator enters the
	/// PlayerTeleportExit state.
	/// </summary>
	private Promise insideTeleport;
	/// <summary>
	/// Pending promise from BattleStance(true), resolved and cleared when the animator enters the
	/// BattleStanceIdle state.
	/// </summary>
	private Promise battleStance;
	
	public event System.Action onStandUp;
	public event System.Action onTeleported;

	/// <summary>
	/// VikingSound reads this to choose looped snoring over periodic thinking sounds.
	/// </summary>
	public bool IsSleeping { get; private set; }
    /// <summary>
    /// The selector receives the item before the trigger fires, so the item-use state plays that
    /// item's animation.
    /// </summary>
    public void PlayItemUseAnimation(ItemName item) {
		itemUseAnimationSelector.SelectItemAnimation(animator, item);
		animator.SetTrigger(ITEM_ACTION_ANIMATOR_TRIGGER);
	}

	/// <summary>
	/// Facing is restored only when the state is a VikingControlState. BeingBodiless then exits at
	/// once if bodilessUntil has passed, which the default of negative infinity always has.
	/// </summary>
	protected override void LoadFromState(ScriptState scriptState) {
		state = scriptState as VikingControlState;

		if (state != null) {
			facingFlipper.SetFacing(state.facingRight);
		}

		StartCoroutine(BeingBodiless());
	}

	/// <summary>
	/// State is created on the first save, if needed. Only facingRight is refreshed here;
	/// bodilessUntil is written directly by BecomeBodiless.
	/// </summary>
	public override ScriptState SaveToState() {
		if (state == null) {
			state = new VikingControlState();
		}
		state.facingRight = facingFlipper.facingRight;
		return state;
	}

	/// <summary>
	/// The animator is fetched before GetBehaviour needs it. Registering as the Character's
	/// Controller links the two components.
	/// </summary>
	public override void Awake() {
		base.Awake();
		
		character = GetComponent<Character>();
		animator = GetComponent<Animator>();
		itemUseAnimationSelector = animator.GetBehaviour<ItemUseAnimationSelector>();
		layerChanger = GetComponent<CharacterLayerChanger>();
		vikingRevival = GetComponent<VikingRevival>();
		vikingAnimation = GetComponent<VikingAnimation>();
		character.Controller = this;
		facingFlipper = GetComponent<FacingFlipper>();
		
		if (lieAtAwake) {
			PlayLyingAnimation(true);
		}
	}
	
	/// <summary>
	/// Ignored while locked. A click on an activatable cancels any walk and taps it. Otherwise a
	/// new MoveToPositionCommand replaces the current one; the same callback is passed for both its
	/// callbacks, and either one clears moveCommand.
	/// </summary>
	private void HandleCustomAction(InputActionInfo info)
	{
		if (!IsLocked) {
		    if (info.action == InputAxises.PointAndClick)
		    {
				var pos = info.actionPosition.Value;
				
				
		        var activatable = CheckActionButtonToActivate(pos, isItem);
		        if (activatable != null)
		        {
		            moveCommand = null;
					activatable.ActionTapped();
				}
		        else 
		        {
					Action interrupt = () => moveCommand = null;
		            moveCommand = new MoveToPositionCommand(pos, TimeManager.GameTime(), interrupt, interrupt);
				}
		    }
		    
		    if (info.action == InputAxises.Jump) {
		        wantJump = true;
		    }
		}
    }
	
	/// <summary>
	/// Each call adds handlers again, so it runs once, from Start. Leaving the teleport exit state
	/// lays the viking down for 2 seconds and then stands it up.
	/// </summary>
	public void SubscribeToAnimator() {
		animator.GetBehaviour<PlayerTeleportExit>().onStateEnter += () => {
			if (insideTeleport != null) {
				insideTeleport.Resolve();
				insideTeleport = null;
			}
		};

		animator.GetBehaviour<BattleStanceIdle>().onStateEnter += () => {
			if (battleStance != null) {
				battleStance.Resolve();
				battleStance = null;
			}
		};
		
		animator.GetBehaviour<PlayerTeleportExit>().onStateExit += () => {
			LieDownForDuration(2f, true);
		};
	}
	
	public override void Start () {
		base.Start();
		SubscribeToAnimator();
	}
	
	/// <summary>
	/// Input polling is skipped during a partial pause and while controls are locked.
	/// </summary>
	void Update () {
		if (TimeManager.partialPause.On || IsLocked) {
			return;
		}

		CheckInputs();
	}
	
	/// <summary>
	/// A zero-radius circle tests only the exact point. The result is the ActivatableAction of the
	/// collider found there, or null if there is no collider or no such component.
	/// </summary>
	ActivatableAction CheckActionButtonToActivate(Vector2 point, LayerMask layer) {
		Collider2D collider = Physics2D.OverlapCircle(point, 0f, layer);
		
		if (collider) {
			var mouseActionComponent = collider.GetComponent<ActivatableAction>();
			if(mouseActionComponent != null){
				return mouseActionComponent;
			}
			else
			{
				return null;
			}
		}
		
		return null;
	}
	
	public void Attack() {
		animator.SetTrigger(ATTACK_ANIMATOR_TRIGGER);
		
		SceneManager.vikingSound.PlayAttackSound();
	}
	
	public void Challenge() {
		animator.SetTrigger(CHALLENGE_ANIMATOR_TRIGGER);
		SceneManager.vikingSound.PlayChallengeSound();
	}
	
	void CheckInputs () {
		Vector2 inputVector = new Vector2(CustomInput.GetAxis(InputAxises.Horizontal), CustomInput.GetAxis(InputAxises.Vertical));
		if (inputVector.magnitude > float.Epsilon) {
			
		}
	}
	
		
	/// <summary>
	/// Stores an absolute game-time deadline so a save taken mid-effect can resume it. For example,
	/// at game time 50 with duration 10, bodilessUntil becomes 60. State must already exist, and
	/// each call starts another coroutine.
	/// </summary>
	public void BecomeBodiless(float duration = 10f) {
		state.beingBodiless.bodilessUntil = TimeManager.GameTime() + duration;
		
		StartCoroutine(BeingBodiless());
	}
	
	public void InterruptBodiless() {
	}
	
	/// <summary>
	/// Remaining time is computed once; with deadline 60 at time 55 it is 5. The method sets
	/// SigurdInvisible, smokes into ghost form and sums frame time until the remainder passes or
	/// BowlderRolledOut is set. It then smokes back and clears the fact one second later.
	/// </summary>
	IEnumerator BeingBodiless() {
		float remainingBodilessTime = state.beingBodiless.bodilessUntil - TimeManager.GameTime();
		
		if (remainingBodilessTime < 0) {
			yield break;
		}

		float currentBodilessTime = 0f;
		
		LevelManager.SetFact(Fact.SigurdInvisible, true, false);
		
		yield return SwitchToGhostForm(true);

		while (currentBodilessTime < remainingBodilessTime && !LevelManager.ContainsFact(Fact.BowlderRolledOut)) {
			currentBodilessTime += Time.deltaTime;
			
			yield return new WaitForEndOfFrame();
		}
		
		yield return SwitchToGhostForm(false);

		yield return new WaitForSeconds(1);

		LevelManager.SetFact(Fact.SigurdInvisible, false, false);
	}
	
	public void ShowSmokeEffect() {
		
		StartCoroutine(SmokeRoutine());
	}
	
	/// <summary>
	/// Starts every particle system under smokeCloud, then waits half a second, so
	/// SwitchToGhostForm flips the bool only after the smoke is showing.
	/// </summary>
	IEnumerator SmokeRoutine() {
		smokeCloud.GetComponentsInChildren<ParticleSystem>().ToList().ForEach(x => {
			x.Play(); 
		});
		
		yield return new WaitForSeconds(0.5f);
	}
	
	IEnumerator SwitchToGhostForm(bool ghost) {
				
		yield return SmokeRoutine();
		
		animator.SetBool(BODILESS_BOOL, ghost);
			
	}
	
	void changeWoolColor(Color c){
		transform.Find("PlayerMesh/VBody/Wool").GetComponent<SpriteRenderer>().color = c;
	}
	
	/// <summary>
	/// The rope is released first. When mounted, the mount is moved instead of the rider. z is kept
	/// from the moved object, so only x and y change.
	/// </summary>
	public void TeleportTo(Vector3 position) {
		SceneManager.ropeControl.ReleaseRope();
		var mounted = GetComponent<MountAbility>().mount;
		if (mounted != null) {
			mounted.transform.position = position.change(z: mounted.transform.position.z);
		}
		else {
			transform.position = position.change(z: transform.position.z);
		}
		
		if (onTeleported != null) {
			onTeleported();
		}
	}
	
	public void FallAsleep() {
		if (!IsSleeping) {
			IsSleeping = true;
			LieDown();
		}
	}
	
	/// <summary>
	/// Clears sleeping even when not lying; StandUp then has no effect.
	/// </summary>
	public void WakeUp() {
		IsSleeping = false;
		StandUp();
	}

	/// <summary>
	/// Controls stay locked by this object until a stand-up routine unlocks them after its 3-second
	/// wait. Repeat calls while lying do nothing.
	/// </summary>
	public void LieDown(bool instant = true) {
		
		if (!isLying) {
			isLying = true;
			
			PlayLyingAnimation(instant);
			
			LockControlsBy(this);
		}
	}
	
	/// <summary>
	/// The returned promise resolves once the teleport exit state is entered; see
	/// SubscribeToAnimator.
	/// </summary>
	public IPromise EnterTeleport() {
		animator.SetTrigger(ENTER_TELEPORT_TRIGGER);
		//immitate Teleport OUT
		animator.SetTrigger(STAND_UP_ANIMATOR_TRIGGER);
		
		insideTeleport = new Promise();
		
		return insideTeleport;
	}
	
	/// <summary>
	/// instant jumps straight to the lying idle state; otherwise the LieDown trigger plays the
	/// transition.
	/// </summary>
	void PlayLyingAnimation(bool instant = false) {
		
		if (instant) {
			animator.Play(LYING_ANIMATOR_STATE);
		}
		else {
			animator.SetTrigger(LIE_DOWN_ANIMATOR_TRIGGER);
		}
		
	}
	
	public void LieDownForDuration(float duration, bool instant = true) {
		StartCoroutine(LyingRoutine(duration, instant));
	}
	
	/// <summary>
	/// Lasts about duration plus 3 seconds. If the viking is already lying, LieDown is skipped, but
	/// it still stands up after duration.
	/// </summary>
	IEnumerator LyingRoutine(float duration, bool instant = true) {
		
		LieDown(instant);
		
		yield return new WaitForSeconds(duration);
		
		yield return StartCoroutine(StandupRoutine());
	}
	
	public void StandUp() {
		StartCoroutine(StandupRoutine());
	}
	
	/// <summary>
	/// Does nothing unless lying. Otherwise it unlocks, clears isLying and raises onStandUp after a
	/// fixed 3 seconds.
	/// </summary>
	IEnumerator StandupRoutine() {
		
		if (isLying) {
			PlayStandUpAnimation();
			
			yield return new WaitForSeconds(3); // standup animation duration
			
			this.UnlockControls(this);
			
			isLying = false;
			
			if (onStandUp != null) {
				onStandUp ();
			}
		}
		
	}
	
	void PlayStandUpAnimation() {
		animator.SetTrigger(STAND_UP_ANIMATOR_TRIGGER);
	}
	
	
	/// <summary>
	/// Resolves after duration plus the 3-second stand-up. StandUpWithPromise returns null when not
	/// lying, so ?? substitutes a resolved promise and keeps the chain valid.
	/// </summary>
	public IPromise LieDownWithPromise(float duration, bool instant) {
		
		LieDown(instant);
		
		return TimeManager.Wait(duration).Then(() => StandUpWithPromise() ?? Promise.Resolved());
	}
	
	/// <summary>
	/// The promise form of StandupRoutine. It returns null, not a resolved promise, when not lying,
	/// so callers must handle null.
	/// </summary>
	public IPromise StandUpWithPromise() {
		
		if (isLying) {
			PlayStandUpAnimation();
			
			return TimeManager.Wait(3).Then(() => {
				this.UnlockControls(this);
				
				isLying = false;
				
				if (onStandUp != null) {
					onStandUp ();
				}
			});
		}
		return null;
	}
	
	/// <summary>
	/// Locks controls and holds the Voltage bool for duration seconds. It then unlocks and calls
	/// after, if one was given.
	/// </summary>
	public void HitByElectricity(float duration, Action after = null) {
		LockControlsBy(this);
		StartCoroutine(ElectricityRoutine(duration, after));
	}
	
	IEnumerator ElectricityRoutine(float duration, Action after) {
		animator.SetBool(VOLTAGE_ANIMATOR_BOOL, true);
		GetComponent<VikingSound>().ElectricityOn();
		
		yield return new WaitForSeconds(duration);
		
		animator.SetBool(VOLTAGE_ANIMATOR_BOOL, false);
		GetComponent<VikingSound>().ElectricityOff();
		
		this.UnlockControls(this);
		
		if(after != null)
			after();
	}
	

	/// <summary>
	/// While SigurdInvisible is set, it skips the animation and returns a resolved promise.
	/// Otherwise it locks with this as the key and unlocks 1.7 seconds later.
	/// </summary>
	public IPromise Smile() {
		
		if (!LevelManager.ContainsFact(Fact.SigurdInvisible)) {
			SceneManager.vikingControl.LockControlsBy(this);
			animator.SetTrigger(SMILE_ANIMATOR_TRIGGER);
			
			return TimeManager.Wait(1.7f).Then(() => {
				SceneManager.vikingControl.UnlockControls(this);
			});
		}
		return Promise.Resolved();
	}
	
	/// <summary>
	/// Turning on returns a promise that BattleStanceIdle's state entry resolves. Turning off
	/// resolves immediately.
	/// </summary>
	public IPromise BattleStance(bool on = true) {
		animator.SetBool("BattleStance", on);
		Debug.LogFormat("battleStance promise created");
		if (on) {
			battleStance = new Promise();
			return battleStance;
		}
		return Promise.Resolved();
	}
	
	/// <summary>
	/// Smile's promise is not returned from the callback, so this resolves when the dialog ends,
	/// not when the smile finishes.
	/// </summary>
	public IPromise SmileAfterDialog() {
		return DialogManager.WaitUntilDialogFinished().Then(() => { SceneManager.vikingControl.Smile(); });
	}

	public void Denial() {
		DenialWithPromise();
	}
	
	/// <summary>
	/// Locks for 2.5 seconds while the Denial trigger plays.
	/// </summary>
	public IPromise DenialWithPromise() {
		SceneManager.vikingControl.LockControlsBy(this);
		animator.SetTrigger(DENIAL_ANIMATOR_TRIGGER);
		
		return TimeManager.Wait(2.5f).Then(() => SceneManager.vikingControl.UnlockControls(this));
	}
	
	/// <summary>
	/// The callback returns Smile's promise, so the result resolves after the 2.5-second lock and
	/// the following 1.7-second smile.
	/// </summary>
	public IPromise FindOpponent() {
		LevelManager.SetFact(Fact.OpponentFounded, true, false);
		SceneManager.vikingControl.LockControlsBy(this);

		return TimeManager.Wait(2.5f).Then(() => {
			SceneManager.vikingControl.UnlockControls(this);
			return SceneManager.vikingControl.Smile();
		});
	}
	
	/// <summary>
	/// Steps the animator by one frame's time on demand, so triggers and bools set just before take
	/// effect immediately.
	/// </summary>
	public void UpdateAnimationForcibly() {
		animator.Update(Time.deltaTime);
	}
	
	/// <summary>
	/// Input handling is tied to the enabled state, so VikingDeath disabling this component on
	/// death also stops clicks and jumps.
	/// </summary>
	private void OnEnable()
    {
        CustomInput.onActionTriggered += HandleCustomAction;
    }

    private void OnDisable()
    {
        CustomInput.onActionTriggered -= HandleCustomAction;
    }

	/// <summary>
	/// Saved and loaded through SaveToState and LoadFromState.
	/// </summary>
	[Serializable]
	public class VikingControlState : ScriptState {
		public BeingBodilessState beingBodiless = new BeingBodilessState();
		public bool enabled = true;
		public bool facingRight = true;
	}
	
	[Serializable]
	public class BeingBodilessState : ScriptState {
		/// <summary>
		/// Negative infinity means not bodiless: any current time exceeds it, so the remaining time
		/// is negative.
		/// </summary>
		public float bodilessUntil = Mathf.NegativeInfinity;
	}
}
