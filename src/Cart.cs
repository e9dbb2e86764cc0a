/*
 * Controls the cart that drives out through the gate. Entering CartTrigger calls
 * OnVikingNearGates, which opens the gate and arms runWhenGatesOpened so that the gate's onOpened
 * event starts Run. The cart man's dialog calls OnVikingSaidGatesOpened, which waits for the
 * viking's smile and then starts RunFar. Either route makes the cart dangerous: it enables
 * KillVikingOnCollide and, with maskIfNotDangerous set, reveals the renderers and collider that
 * are otherwise hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Телега с мужиком, который осуждает козни принцессы
public class Cart : DieWithGloryScript
{
	public HorseSound sound;

	State state = new State();
	[Serializable]
	public class State : ScriptState
	{
		public bool runWhenGatesOpened;
		public bool closeGatesWhenOut;
		public bool dangerous;
		public bool triggeredOnViking;
	}

	public Gate gate;

	private KillVikingOnCollide kill;
	
	public bool maskIfNotDangerous;

	private Animator animator;
	private List<MeshRenderer> renderers;

	public override ScriptState SaveToState() { return state; }
	protected override void LoadFromState(ScriptState scriptState)
	{
		state = (scriptState as State);
		// Reapplies the saved danger state, which uses the kill component fetched in Awake.
		BecomeDangerous(state.dangerous);
	}

	public override void Awake()
	{
		base.Awake();
		animator = GetComponent<Animator>();
		kill = GetComponent<KillVikingOnCollide>();
		renderers = GetComponentsInChildren<MeshRenderer>().ToList();
	}

	public override void Start()
	{
		base.Start();
		if (gate)
			gate.onOpened += OnGatesOpened;
		// Starts harmless, and hidden when maskIfNotDangerous is set.
		BecomeDangerous(false);
	}

	private void Update()
	{
		// The animator freezes while the partial pause is on and resumes at normal speed
		// afterwards.
		if (TimeManager.partialPause.On)
			animator.speed = 0;
		else
			animator.speed = 1;
	}

	#region Watching when gates opened

	private void OnGatesOpened()
	{
		if (state.runWhenGatesOpened)
			Run();
	}

	#endregion

	private void Show(bool show = true)
	{
		renderers.ForEach(r => r.enabled = show);
		GetComponent<Collider2D>().enabled = show;
	}

	#region External interaction

	public void OnVikingNearGates()
	{
		// Fires only once, and only while the gate is still closed.
		if (!gate.state.opened && !state.triggeredOnViking)
		{
			state.triggeredOnViking = true;
			state.runWhenGatesOpened = true;
			state.closeGatesWhenOut = true;
			gate.StartOpening();
		}
	}

	public void OnVikingSaidGatesOpened()
	{
		SceneManager.vikingControl.Smile().Then(() =>
		{
			RunFar();
			LevelManager.SetFact(Fact.CartLeft);
		});
	}

	#endregion

	#region Running through gates

	private void Run()
	{
		BecomeDangerous();
		animator.SetBool("Run", true);
	}

	private void RunFar()
	{
		BecomeDangerous();
		// SpeedUp leads on to RunFar through the OnSpeededUp animation event.
		animator.SetBool("SpeedUp", true);
	}

	// Вызывается из анимации
	private void OnSpeededUp()
	{
		animator.SetBool("RunFar", true);
	}

	private void OnSpeedingUpAnimationEvent()
	{
		if (sound != null)
			sound.PlayStartSound();
	}
	#endregion

	#region Dangerous

	private void BecomeDangerous(bool on = true)
	{
		kill.enabled = on;
		state.dangerous = on;
		// Example: with maskIfNotDangerous true and on false, renderers and collider are hidden;
		// with the mask off they always show.
		Show(maskIfNotDangerous ? on : true);
	}

	#endregion

	private void OutOfGates()
	{
	}
}
