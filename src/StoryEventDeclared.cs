/*
 * Condition satisfied while the level manager reports the chosen story event as declared.
 */
using UnityEngine;

public class StoryEventDeclared : Condition
{
    public StoryEventName storyEvent;

    public override bool Satisfied()
    {
        return Singleton<LevelManager>.Instance.StoryEventDeclared(storyEvent);
    }
}
