/*
 * Thin wrapper over the character's Animator. Weary writes a bool parameter and Shoot fires a
 * trigger. Two animation-event handlers forward to the onItemUseStarted and onItemUseFinished
 * delegates, and LoadFromState clears both so handlers added before a load are dropped.
 */
using System;
using UnityEngine;

public class VikingAnimation : DieWithGloryScript
{
	public enum Mood { Default, Attack };

	private const string WEARY = "Weary";
	private const string SHOOT = "Shoot";

	public Mood mood = Mood.Default;

	public bool Weary
	{
		set
		{
			animator.SetBool(WEARY, value);
		}
	}

	public void Shoot()
	{
		animator.SetTrigger(SHOOT);
	}

	/// <summary>
	/// Item was succesfully used.
	/// </summary>
	public Action onItemUseStarted;
	/// <summary>
	/// Item is taken by viking.
	/// </summary>
	public Action onItemUseFinished;

	public Animator animator;

	public override void Awake()
	{
		base.Awake();
		
		animator = GetComponent<Animator>();
	}
	
	protected override void LoadFromState(ScriptState scriptState)
	{
		base.LoadFromState(scriptState);
		
		onItemUseStarted = null;
		onItemUseFinished = null;
	}
	
	/// <summary>
	/// Called by name from animation events; itemName is ignored.
	/// </summary>
	void ItemUseStartedAnimationEvent(ItemName itemName)
	{
		if (onItemUseStarted != null)
			onItemUseStarted();
	}
	
	void ItemUseFinishedAnimationEvent(ItemName itemName)
	{
		if (onItemUseFinished != null)
			onItemUseFinished();
	}
}
