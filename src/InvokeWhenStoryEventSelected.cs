/*
 * During Tune, invokes OnStoryEventSelected when the level's current value for triggerName equals
 * storyEventName.
 */
using UnityEngine.Events;
using UnityEngine;

public class InvokeWhenStoryEventSelected : Variative 
{
	public TriggerName triggerName;
	public StoryEventName storyEventName;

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
		// Zero counts as unset: a warning is logged, but the comparison still runs and may still
		// match.
		if (storyEventName == 0) 
		{
			Debug.LogWarning ("InvokeWhenStoryEventSelected: no storyEventName for " + transform.Path ());
		}
		return LevelManager.Instance.GetTriggerValue(triggerName) == storyEventName;
	}
}
