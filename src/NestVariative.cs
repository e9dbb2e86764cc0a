/*
 * Configures the nest from the RedKnight story trigger. When the knight dies it enables root
 * motion and adds SwarmVar2, when he survives it adds Swarm, and for any other value it adds
 * neither.
 */
using UnityEngine;
using Prime;

public class NestVariative : Variative
{
	private Animator animator;

	public override void Tune()
	{
        var value = LevelManager.Instance.GetTriggerValue(TriggerName.RedKnight);
        animator = GetComponent<Animator>();
        animator.applyRootMotion = value == StoryEventName.RedKnightDies;

        if (value == StoryEventName.RedKnightDies)
            gameObject.AddComponent<SwarmVar2>();
        else if(value == StoryEventName.RedKnightSurvives)
            gameObject.AddComponent<Swarm>();
	}
}
