/*
 * Compares the event's opened flag with unlocked, so setting unlocked to false asks for a
 * still-locked event.
 */
using UnityEngine;

public class StoryEventUnlocked : Condition
{
    public StoryEventName storyEvent;
    public bool unlocked = true;

    public override bool Satisfied()
    {
        return Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[storyEvent] == unlocked;
    }
}
