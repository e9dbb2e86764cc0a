using UnityEngine;
using System;

public class Cooldown {
	public float length;
	public float last = Single.NegativeInfinity; // time of the last usage of skill, can refresh this instantly to ready skill fast
	
	public Action action; // just if you want to make some action when you use

	public Cooldown (float length, Action action = null) {
		this.length = length;
		this.action = action;
	}
	
	// recharge time == when will skill be ready for usage
	public float RechargeTime () {
		return last + length;
	}
	
	// remaining time == how long until skill will be ready
	public float RemainingTime () {
		// Zero or negative once the skill is ready.
		return RechargeTime() - TimeManager.GameTime();
	}
	
	public bool OnCooldown () {
		return (RechargeTime() > TimeManager.GameTime());
	}

	public bool Ready() {
		return !OnCooldown();
	}
	
	// just try usage, there is no accurate system for limit amount of uses per second (so when holding button you are not doomed)
	public bool Try () {
		// The cooldown starts before the action runs, and only when ready.
		if(OnCooldown()) return false;
		StartCooldown();
		if(action != null) {
			action();
		}
		return true;
	}

	public void StartCooldown(float? partialTime = null) {
		// partialTime is the time left to wait: with length 5 and partialTime 2, last = now - 3,
		// so ready in 2 s. Null means the full length.
		last = TimeManager.GameTime() - (length - (partialTime ?? length));
	}

	// This method breaks current cooldown
	public void BreakCooldown()
	{
		// Negative infinity makes RechargeTime negative infinity, so Ready is true at any game
		// time.
		last = Single.NegativeInfinity;
	}
}
