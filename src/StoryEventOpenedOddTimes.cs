/*
 * Satisfied when the number of opening-history entries found in storyEvents is odd. For example,
 * three matches give true and zero matches give false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StoryEventOpenedOddTimes : Condition
{
    public List<StoryEventName> storyEvents;

    public override bool Satisfied()
    {
        return Singleton<GameDataManager>.Instance.gameState.storyEventsOpeningHistory
            .Count(sen => storyEvents.Contains(sen)) % 2 == 1;
    }
}
