/*
 * Runs the chameleon horse that gallops along an animated path toward the trap. The parent
 * animator carries the path and stays at speed zero until StartRun sets the saved running flag,
 * after which Update keeps it at one. The local animator plays the horse's own states. Its
 * ChameleonHorseRunning behaviour starts and stops the gallop sound, and the InsideRoom fact mutes
 * or restores it mid-run. Crash stops the horse only when the trap has both rope and potion; rope
 * alone makes it jump and adds the upgrade quest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChameleonHorse : DieWithGloryScript
{
	/// <summary>
	/// The crash-avoided dialog plays only if every one of these is visible; an empty list counts
	/// as all visible.
	/// </summary>
	public List<Renderer> renderersForDialog;

	public Transform body;

	private Animator globalAnimator;
	private Animator localAnimator;

	private GreenKnightVar1 greenKnight;
	private ChameleonHorseSound sound;

	public event Action OnStartRun;

	private const string JUMP_ANIMATION_TRIGGER = "Jump";

	public State state = new State();
	[Serializable]
	public class State : ScriptState
	{
		public bool running;
	}

	private Trap trap;

	public override ScriptState SaveToState() { return state; }
	protected override void LoadFromState(ScriptState scriptState)
	{
		state = (scriptState as State);
	}

	public override void Start()
	{
		localAnimator = GetComponent<Animator>();
		globalAnimator = transform.parent.GetComponent<Animator>();
		greenKnight = FindObjectOfType<GreenKnightVar1>();
		sound = GetComponent<ChameleonHorseSound>();
		trap = FindObjectOfType<Trap>();

		// Holds the path until StartRun.
		globalAnimator.speed = 0;

		// These subscriptions are removed again in OnDisable.
		localAnimator.GetBehaviour<ChameleonHorseRunning>().onStateEnter += sound.PlayRunSound;
		localAnimator.GetBehaviour<ChameleonHorseRunning>().onStateExit += sound.StopRunSound;
		LevelManager.Instance.OnFactDone += SwitchRunSoundByFact;
		LevelManager.Instance.OnFactUndone += SwitchRunSoundByFact;

		base.Start();
	}

	private void Update()
	{
		if (state.running)
		{
			globalAnimator.speed = 1;
		}
		else
		{
			globalAnimator.speed = 0;
		}
	}

	public void SwitchRunSoundByFact(Fact fact)
	{
		// Both fact events route here, so ContainsFact decides the direction: InsideRoom done
		// while running stops the gallop, and undone restarts it.
		if (fact == Fact.InsideRoom && state.running)
		{
			if (LevelManager.ContainsFact(fact))
			{
				sound.StopRunSound();
			}
			else
			{
				sound.PlayRunSound();
			}
		}
	}

	public void Rear()
	{
		localAnimator.SetBool("Rear", true);
	}

	public void StartRun()
	{
		state.running = true;
		QuestManager.AddQuest(QuestName.ConstructTrap);
		if (OnStartRun != null)
			OnStartRun();
	}

	public void Crash()
	{
		// Without the rope nothing happens and the horse runs on.
		if (trap.state.withRope)
		{
			if (trap.state.withSlipperinessPotion)
			{
				globalAnimator.speed = 0;
				state.running = false;
				// Stopping the path and running together keeps Update from restarting the parent
				// animator.
				LevelManager.SetFact(Fact.GreenKnightOnHorse, false);
				localAnimator.SetBool("Crashed", true);
				greenKnight.Crash();
			}
			else
			{
				AvoidCrash();
				QuestManager.AddQuest(QuestName.UpgradeTrap);
			}
		}
	}

	private void AvoidCrash()
	{
		if (renderersForDialog.All(r => r.isVisible))
			SceneManager.Dialogs.script.once("crashAvoided");
		LevelManager.SetFact(Fact.TrapAvoided);
		localAnimator.SetTrigger(JUMP_ANIMATION_TRIGGER);
	}

	private void OnDisable()
	{
		var runningBehaviour = localAnimator.GetBehaviour<ChameleonHorseRunning>();
		// Null-checked, since the references gathered in Start may be missing when the object is
		// disabled.
		if (runningBehaviour != null && sound != null)
		{
			runningBehaviour.onStateEnter -= sound.PlayRunSound;
			runningBehaviour.onStateExit -= sound.StopRunSound;
		}
		if (Singleton<LevelManager>.Instance != null)
		{
			Singleton<LevelManager>.Instance.OnFactDone -= SwitchRunSoundByFact;
			Singleton<LevelManager>.Instance.OnFactUndone -= SwitchRunSoundByFact;
		}
	}

	#region Animation events

	private void TearRopeAnimationEvent()
	{
		sound.PlayRopeTearSound();
	}

	private void HorseNeighAnimationEvent()
	{
		sound.PlayHorseNeightSound();
	}
	#endregion
}
