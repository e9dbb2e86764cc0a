/*
 * Forwards four animation moments (attack, attack start, death and cannon fall) to UnityEvents set
 * in the inspector. Unity animation events can call methods by name, private ones included. Each
 * method invokes its event only when the field isn't null.
 */
using UnityEngine;
using UnityEngine.Events;

public class VampireAnimationEvents : DieWithGloryScript
{
    public UnityEvent eventOnAttack;
    public UnityEvent eventOnAttackStart;
    public UnityEvent eventOnDeath;
    public UnityEvent eventOnCannonFall;

	private void AttackAnimationEvent()
	{
		if(eventOnAttack != null)
			eventOnAttack.Invoke();
	}

	private void AttackStartAnimationEvent()
	{
		if(eventOnAttackStart != null)
			eventOnAttackStart.Invoke();
	}

	private void DieAnimationEvent()
	{
		if(eventOnDeath != null)
			eventOnDeath.Invoke();
	}

	private void CannonFallAnimationEvent()
	{
		if(eventOnCannonFall != null)
			eventOnCannonFall.Invoke();
	}
}
