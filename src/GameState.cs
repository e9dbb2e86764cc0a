/*
 * Serializable save state for a playthrough: per-level states, collected items, opened story
 * events with their opening order, trigger maps, free-form facts, tavern visits and the last
 * playable level. The level-model constructor builds one LevelState per model in list order and
 * shuffles the Ragnar dialogues. The parameterless one leaves levelStates empty, so Initialized
 * reports false. Dialogues are handed out one per call from a shuffled map, and UpdateVersion
 * patches null fields on a loaded state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class GameState
{
    public List<LevelState> levelStates = new List<LevelState>();
    public Map<ItemName, bool> collectedItems = new Map<ItemName, bool>();
    public Map<StoryEventName, bool> storyEventsOpened = new Map<StoryEventName, bool>();
    public List<ItemName> startItems = new List<ItemName>();
    public List<StoryEventName> storyEventsOpeningHistory = new List<StoryEventName>();
    public Map<TriggerName, StoryEventName> triggers = new Map<TriggerName, StoryEventName>();
    public Map<TriggerName, StoryEventName> levelSessionTriggers = new Map<TriggerName, StoryEventName>();
    public Map<TriggerName, StoryEventName> levelSessionDeclaredTriggers = new Map<TriggerName, StoryEventName>();
    public Map<string, object> facts = new Map<string, object>();
    public Map<Level, bool> tavernRoomVisited = new Map<Level, bool>();

    Map<RagnarDialogue, bool> shuffledDialogues;
    public LastPlayableLevelData lastPlayableLevelData = new LastPlayableLevelData();

    public GameState()
    {
    }

    public GameState(List<LevelModel> levelModels)
    {
        foreach (var item in levelModels)
        {
            LevelState levelState = new LevelState(item);
            levelStates.Add(levelState);
        }
        shuffledDialogues = InitShuffledDialogues();
    }

    /// <summary>
    /// Rebuilt on first read when the field is null, as after the parameterless constructor.
    /// </summary>
    public Map<RagnarDialogue, bool> ShuffledDialogues
    {
        get
        {
            if (shuffledDialogues == null)
            {
                shuffledDialogues = InitShuffledDialogues();
            }
            return shuffledDialogues;
        }
    }

    public string GetCurrentRagnarDialogue()
    {
        // Once every dialogue is used, a new shuffled round begins; an empty map also counts as
        // all used, since All is true on no elements.
        if (ShuffledDialogues.Keys().All(key => ShuffledDialogues[key] == true))
        {
            shuffledDialogues = InitShuffledDialogues();
        }

        // With three dialogues, three calls return each one once, and the fourth call starts a
        // reshuffled round.
        RagnarDialogue firstDialogue = ShuffledDialogues.Keys().FirstOrDefault(key => !ShuffledDialogues[key]);
        Debug.Log("ragnar dialogue = " + firstDialogue);
        ShuffledDialogues[firstDialogue] = true;
        return firstDialogue.GetStringValue();
    }

    private Map<RagnarDialogue, bool> InitShuffledDialogues()
    {
        Map<RagnarDialogue, bool> shuffled = new Map<RagnarDialogue, bool>();
        List<RagnarDialogue> ragnarDialogue = Extensions.GetValues<RagnarDialogue>().Where(v => v != RagnarDialogue.None).ToList();
        ragnarDialogue.Shuffle();
        foreach (var dialog in ragnarDialogue)
        {
            shuffled.Add(dialog, false);
        }
        return shuffled;
    }

    public bool Initialized()
    {
        return levelStates != null && levelStates.Count > 0;
    }

    public bool HasStartItem(ItemName typeName)
    {
        return startItems != null && startItems.Contains(typeName);
    }

    /// <summary>
    /// Fills only null fields with defaults: both session trigger maps become copies of triggers
    /// and the tavern map becomes empty, while non-null fields keep their content.
    /// </summary>
    public void UpdateVersion()
    {
        if (levelSessionTriggers == null)
        {
            levelSessionTriggers = triggers.Clone();
        }
        if (levelSessionDeclaredTriggers == null)
        {
            levelSessionDeclaredTriggers = triggers.Clone();
        }
        if(tavernRoomVisited == null)
        {
            tavernRoomVisited = new Map<Level, bool>();
        }
    }
}
