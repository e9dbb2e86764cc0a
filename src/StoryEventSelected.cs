/*
 * Condition satisfied if any trigger, across every TriggerName value, currently holds the chosen
 * story event.
 */
using System.Linq;
using UnityEngine;

public class StoryEventSelected : Condition
{
    public StoryEventName storyEvent;

    /// <summary>
    /// The array is static and shared, but inited is per instance, so each instance refills it once
    /// on first use.
    /// </summary>
    private static TriggerName[] triggers;
    private bool inited;

    private void Init()
    {
        if (inited)
        {
            return;
        }
        triggers = Extensions.GetValues<TriggerName>().ToArray();
        inited = true;
    }

    public override bool Satisfied()
    {
        Init();
        // Returns at the first matching trigger; false if none match.
        for (int i = 0; i < triggers.Length; i++)
        {
            if (Singleton<LevelManager>.Instance.GetTriggerValue(triggers[i]) == storyEvent)
            {
                return true;
            }
        }
        return false;
    }
}
