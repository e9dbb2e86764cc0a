/*
 * During Tune, invokes OnStoryEventSelected if LevelManager reports triggerValue as a declared
 * story event; otherwise nothing happens.
 */
using UnityEngine;
using UnityEngine.Events;

public class InvokeWhenTriggerDeclared : Variative
{
	public StoryEventName triggerValue;

	public UnityEvent OnStoryEventSelected;

	public override void Tune ()
	{
		if (CheckCondition ()) 
		{
			OnStoryEventSelected.Invoke ();
		}
	}

	bool CheckCondition ()
	{

		return LevelManager.Instance.StoryEventDeclared(triggerValue);
	}
}
