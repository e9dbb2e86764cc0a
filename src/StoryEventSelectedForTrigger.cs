/*
 * Condition satisfied only when the one chosen trigger currently holds the chosen story event.
 */
using UnityEngine;

public class StoryEventSelectedForTrigger : Condition
{
    public TriggerName trigger;
    public StoryEventName storyEvent;

    public override bool Satisfied()
    {
        if (Singleton<LevelManager>.Instance.GetTriggerValue(trigger) == storyEvent)
        {
            return true;
        }
        return false;
    }
}
