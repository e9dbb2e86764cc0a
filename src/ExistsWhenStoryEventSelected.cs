/*
 * Keeps its object only if any trigger, over every TriggerName value, currently holds
 * storyEventName.
 */
using System.Linq;
using UnityEngine;

public class ExistsWhenStoryEventSelected : ExistsDependingOnStory 
{
	public StoryEventName storyEventName;
	
	protected override bool Exists ()
	{
		// Zero counts as unset: a warning is logged, but the search still runs.
		if (storyEventName == 0) 
		{
			Debug.LogWarning ("ExistsWhenStoryEventSelected: no storyEventName for " + transform.Path ());
		}
		return Extensions.GetValues<TriggerName> ().Any (trigger => LevelManager.Instance.GetTriggerValue(trigger) == storyEventName);
	}
}
