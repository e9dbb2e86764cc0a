/*
 * Shows thoughts for a character as pooled prefabs inside a cloud that follows it. Think checks a
 * static busy flag, a block flag and a per-save log of keys, then starts the cloud (and, when
 * locking, the character) animation and hooks EndThinking to the PlayerThoughtOff state exit. The
 * cloud's idle state entry calls AddThought, which spawns the thought; the thought's own finish or
 * a skip calls OnThoughtFinished to return it and send ThinkEnd. EndThinking then runs the
 * one-shot callback and unhooks itself. The log is saved in State.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Facing))]
public class ThinkingCharacter : DieWithGloryScript
{
	[Serializable]
	public class State : ScriptState
	{
		public List<string> thinkLog = new List<string>(); 
	}

	public State state = new State();

	/// <summary>
	/// Static, so shared by every thinking character: only one thought plays at a time across all
	/// of them.
	/// </summary>
	public static bool somebodyThinkingNow = false;

	public Action afterCurrentThought;

	public bool canSkipCurrentThought;

	public string cloudPrefabPath;
	public string blackCloudPrefabPath = "Characters/Player/PlayerThought_Black";

	private CharacterSound sound;

	/// <summary>
	/// When true, every Think call just runs its callback and returns.
	/// </summary>
	private static bool thoughtsBlocked = false;

	/// <summary>
	/// Skip input is ignored until one second after the thought starts.
	/// </summary>
	public Cooldown skip = new Cooldown(1f);

	public event Action<string> onStartThinking;
	public event Action<string> onEndThinking;

	private const string ANIMATOR_THINK = "Think";
	private const string ANIMATOR_THINK_START = "ThinkStart";
	private const string ANIMATOR_THINK_END = "ThinkEnd";
	private const string ANIMATOR_IDLE_STATE = "Idle";

	private Animator characterAnimator, cloudAnimator;

	private Transform thoughtContainer;
	private GameObject thought;
	private string thoughtName;
	private bool isLooped;
	private bool locking;
	private bool speachSound;

	public override bool Permanent()
	{
		return true;
	}

	protected override void LoadFromState (ScriptState scriptState)
	{
		state = scriptState as State;
		// Loading also clears the shared busy flag.
		Reset();
	}

	protected virtual void Reset ()
	{
		somebodyThinkingNow = false;
	}

	public override ScriptState SaveToState()
	{
		return state;
	}

	public override void Awake ()
	{
		base.Awake();

		somebodyThinkingNow = false;

		characterAnimator = GetComponent<Animator>();
		sound = GetComponent<CharacterSound>();
		InitThoughtCloud();
	}

	/// <summary>
	/// Takes a cloud from the pool, makes it follow this character and hooks AddThought to its idle
	/// state entry, so the thought is spawned only once the cloud reaches idle; in the Tavern the
	/// black cloud prefab replaces cloudPrefabPath.
	/// </summary>
	public void InitThoughtCloud()
	{

        var cloudPrefabPath = LevelManager.Instance.CurrentLevel == Level.Tavern ? blackCloudPrefabPath : this.cloudPrefabPath;

        var cloud = PoolManager.GetGameObject (cloudPrefabPath);
		cloud.GetComponent<Follow>().target = transform;
		cloudAnimator = cloud.GetComponent<Animator>();
		cloudAnimator.GetBehaviour<PlayerThoughtIdle>().onStateEnter += AddThought;
		thoughtContainer = cloud.GetComponentInChildren<ThoughtContainerMarker>().transform;
	}

	void OnEnable()
	{
		Reset();
		CustomInput.onActionTriggered += HandleCustomAction;
	}

	void OnDisable()
	{
		CustomInput.onActionTriggered -= HandleCustomAction;
	}	

	private void HandleCustomAction(InputActionInfo info)
	{
		if (info.action == InputAxises.InteruptThought) {
			InterruptThinking();
		}
	}

	protected virtual void StartThinking(bool locking)
	{
		somebodyThinkingNow = true;

		// The cooldown is measured from the start of each thought.
		skip.StartCooldown();
		Debug.Log("Skip cooldown started");

		if (sound != null && speachSound)
		{
			sound.PlayThinkingSound();
		}

		if (onStartThinking != null)
		{
			onStartThinking(thoughtName);
		}
	}

	/// <summary>
	/// Skips only skippable thoughts after the cooldown, ending them through the same
	/// OnThoughtFinished path as a natural finish.
	/// </summary>
	private void InterruptThinking()
	{
		if (!canSkipCurrentThought) return;
	
		if (skip.Ready()) 
		{
			OnThoughtFinished ();
			Debug.Log("Think skip");

		} else {
			Debug.Log(string.Format("Think skip locked by cooldown - {0}", skip.RemainingTime()));
		}
	}

	/// <summary>
	/// Runs on exit of the PlayerThoughtOff state of whichever animator Think hooked, chosen again
	/// here by the locking field so the same animator is unhooked.
	/// </summary>
	protected virtual void EndThinking()
	{
		somebodyThinkingNow = false;

		if (onEndThinking != null)
		{
			onEndThinking(thoughtName);
		}

		if (afterCurrentThought != null) 
		{
			afterCurrentThought();
			// Cleared after the call so each callback runs once per thought.
			afterCurrentThought = null;
			
		}
		if (locking)
		{
			characterAnimator.GetBehaviour<PlayerThoughtOff>().onStateExit -= EndThinking;
		}
		else
		{
			cloudAnimator.GetBehaviour<PlayerThoughtOff>().onStateExit -= EndThinking;
		}
	}

	private bool ThinkingNow ()
	{
		return thought != null;
	}

	/// <summary>
	/// Reached from the thought's own finish or from a skip; the ThinkingNow guard makes a repeat
	/// call do nothing.
	/// </summary>
	private void OnThoughtFinished ()
	{
		if (!ThinkingNow()) return;

		if (sound != null)
		{
			sound.StopThinkingSound();
		}

		PoolManager.ReturnGameObject(thought);
		thought = null;
		characterAnimator.SetBool(ANIMATOR_THINK, false);
		characterAnimator.SetTrigger(ANIMATOR_THINK_END);
		cloudAnimator.SetTrigger(ANIMATOR_THINK_END);
	}

	/// <summary>
	/// Uses the thoughtName stored by Think and parents the pooled object into the cloud without
	/// keeping its world position.
	/// </summary>
	private void AddThought ()
	{
		thought = PoolManager.GetGameObject (thoughtName);
		thought.GetComponent<Thought>().Init(isLooped);
		thought.transform.SetParent(thoughtContainer, false);
		thought.GetComponent<Thought>().onThoughtFinished = OnThoughtFinished;
	}

	private void Update ()
	{
	}

	/// <summary>
	/// Converts the enum to its string value and forwards to the string overload.
	/// </summary>
	public void Think (Thoughts thought, bool once = false, Action then = null, bool canSkip = true, bool immediate = false, string logKey = null, bool looped = false, bool locking = false, bool speachSound = true)
	{
		Think(thought.GetStringValue(), once, then, canSkip, immediate, logKey, looped, locking, speachSound);
	}

	/// <summary>
	/// Returns early, still invoking then, when thoughts are blocked, anyone is thinking, or a once
	/// thought's logKey is already logged. Example: calling Think("x", true) twice shows "x" the
	/// first time and only runs then the second time; the key is logged even for thoughts that are
	/// not once.
	/// </summary>
	public void Think (string thoughtName, bool once = false, Action then = null, bool canSkip = true, bool immediate = false, string logKey = null, bool looped = false, bool locking = false, bool speachSound = true)
	{

		if (logKey == null) {
			logKey = thoughtName;
		}

		if (thoughtsBlocked) {
			if (then != null) then();
			return;
		}
		if (somebodyThinkingNow) {
			if (then != null) then();
			return;
		}

		if (state.thinkLog.Contains(logKey) && once)
		{
            if (then != null) then();
			return;
		}

		this.afterCurrentThought = then;
		this.canSkipCurrentThought = canSkip;
		state.thinkLog.Add (logKey);

		this.isLooped = looped;
		// Locking is dropped while the viking sleeps, so the cloud animator drives EndThinking
		// instead.
		this.locking = locking && !SceneManager.vikingControl.IsSleeping;
		this.speachSound = speachSound;

		if (this.locking) {
			characterAnimator.GetBehaviour<PlayerThoughtOff>().onStateExit += EndThinking;		
			characterAnimator.SetTrigger (ANIMATOR_THINK_START);
			characterAnimator.SetBool(ANIMATOR_THINK, true);
		} else {
			cloudAnimator.GetBehaviour<PlayerThoughtOff>().onStateExit += EndThinking;		
		}

		if (immediate) 
		{
			// Jumping straight to Idle skips the start animation and reaches the state whose entry
			// spawns the thought.
			cloudAnimator.Play(ANIMATOR_IDLE_STATE);
		}
		else
		{
			cloudAnimator.SetTrigger(ANIMATOR_THINK_START);
		
		}
		this.thoughtName = thoughtName;

		// Passes the raw locking argument; the sleep-adjusted value lives in the field.
		StartThinking(locking);
	}

}
