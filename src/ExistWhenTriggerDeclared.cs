/*
 * Keeps its object only if LevelManager reports triggerValue as a declared story event.
 */
using UnityEngine;

public class ExistWhenTriggerDeclared : ExistsDependingOnStory
{

	public TriggerName triggerName;
	public StoryEventName triggerValue;

	protected override bool Exists ()
	{
		// Zero means no story event was chosen in the inspector; an error is logged but the check
		// still runs.
		if (triggerValue == 0) 
		{
			Debug.LogError ("ExistsWhenStoryEventSelected: no storyEventName for " + transform.Path ());
		}

		return LevelManager.Instance.StoryEventDeclared(triggerValue);
	}

}
