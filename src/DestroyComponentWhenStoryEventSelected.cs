/*
 * During Tune, destroys the chosen component when the level's current value for triggerName equals
 * storyEventName; otherwise the component is kept.
 */
using UnityEngine;

public class DestroyComponentWhenStoryEventSelected : Variative
{
    public Component component;

    public TriggerName triggerName;
    public StoryEventName storyEventName;

    bool DestroyComponent()
    {
        return LevelManager.Instance.GetTriggerValue(triggerName) == storyEventName;
    }

    public override void Tune()
    {
        if (DestroyComponent())
        {
            Destroy(component);
        }
    }
}
