/*
 * During Tune, destroys the component unless LevelManager reports triggerValue as a declared story
 * event.
 */
using UnityEngine;

public class HaveComponentWhenTriggerDeclared : Variative 
{
	public Component component;

	public StoryEventName triggerValue;

	bool HaveComponent ()
	{

		return LevelManager.Instance.StoryEventDeclared(triggerValue);
	}

	public override void Tune ()
	{
		if (!HaveComponent()) 
		{
			Destroy (component);
		}
	}
}
