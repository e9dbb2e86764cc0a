/*
 * Caches the Animator on the same object in Awake so that ActivateAnimation can fire its
 * "Activate" trigger.
 */
using UnityEngine;

public class AdditionalLevelAnimation : MonoBehaviour {

	private const string ACTIVATE_ANIMATION_TRIGGER = "Activate";

	private Animator animator;

	void Awake()
	{
		animator = GetComponent<Animator>();
	}

	public void ActivateAnimation()
	{
		animator.SetTrigger(ACTIVATE_ANIMATION_TRIGGER);
	}
}
