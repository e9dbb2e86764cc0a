/*
 * During Tune, destroys the component unless the level's value for triggerName equals
 * storyEventName.
 */
using UnityEngine;

public class HaveComponentWhenStoryEventSelected : Variative 
{
	public Component component;

	public TriggerName triggerName;
	public StoryEventName storyEventName;

	bool HaveComponent ()
	{
		return LevelManager.Instance.GetTriggerValue(triggerName) == storyEventName;
	}

	public override void Tune ()
	{
		if (!HaveComponent()) 
		{
			Destroy (component);
		}
	}
}
