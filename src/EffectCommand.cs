/*
 * A command that runs the Effect component on this object and continues when its returned promise
 * resolves.
 */
using UnityEngine;

public class EffectCommand : CommandAction {
	protected override void DoInternal (System.Action then) 
	{
		var effect = GetComponent<Effect>();
		effect.Run().Then(then);
	}
}
