/*
 * An action that runs its child commands one after another, each starting when the previous one
 * calls its continuation. It is enabled for interaction only while every child condition holds.
 * Both lists are rebuilt in Start from active children.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class ConstructedAction : ActivatableAction {

	[SerializeField]
	List<CommandAction> commands;

	public List<Condition> visibilityConditions;

	/// <summary>
	/// Each continuation is captured as a parameter, so every step keeps its own next step.
	/// </summary>
	System.Action before (CommandAction command, System.Action x) {
		// An inline lambda in the loop would read finalAction when it runs, when the variable
		// already holds the head of the chain, and the chain would recurse into itself.
		return () => {
			command.Do (x);
		};
	}

	/// <summary>
	/// The chain is built back to front. For commands A, B and C: start with a no-op, then
	/// C.Do(no-op), then B.Do(that), then A.Do(that). Calling the result runs A first.
	/// </summary>
	System.Action CompileListOfCommandsAction(List<CommandAction> commands){
		System.Action finalAction = () => { };
		for (int i = commands.Count - 1; i >= 0; i--) {
			var command = commands [i];
			finalAction = before (command, finalAction);
		}
		return finalAction;
	}

	protected override void ExecuteAction ()
	{
		base.ExecuteAction ();

		var finalAction = CompileListOfCommandsAction (commands);
		// If a command never calls its continuation, the commands after it do not run.
		finalAction();
	}

	public override bool IsActionEnabledForInteraction ()
	{
		return visibilityConditions.All(vc => vc.Satisfied());
	}

	void Start () {
		// The inspector list is overwritten here, and commands on inactive objects are dropped.
		commands = this.GetComponentsInMyChildren<CommandAction> ().Where(ca => ca.gameObject.activeInHierarchy).ToList ();
		visibilityConditions = this.GetComponentsInMyChildren<Condition> ().Where (c => c.gameObject.activeInHierarchy).ToList ();
	}
}
