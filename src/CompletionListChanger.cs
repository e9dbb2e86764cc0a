/*
 * Debug UI for the story-event opening history in game state. The dropdown offers every
 * StoryEventName value, and the add button appends the selected one. The clear button swaps in an
 * empty list. After each change the input field shows the history with one entry per line.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class CompletionListChanger : MonoBehaviour {
    public InputField inputField;
    public Dropdown dropdown;

    void RefreshText() {
        inputField.text = string.Join(
            "\n",
            Singleton<GameDataManager>.Instance.gameState.storyEventsOpeningHistory.Select(se => se.ToString()).ToArray()
        );
    }

	void Start () {
        dropdown.options = StoryEventNames().Select(sen => new Dropdown.OptionData(sen.ToString())).ToList();
        RefreshText();
	}

    List<StoryEventName> StoryEventNames() {
        return Extensions.GetValues<StoryEventName>().ToList();
    }

	public void AddStoryEvent() {
        // dropdown.value indexes StoryEventNames(), which gives the same order Start used to build
        // the options. The same event can be added more than once.
        Singleton<GameDataManager>.Instance.gameState.storyEventsOpeningHistory.Add(StoryEventNames()[dropdown.value]);
        RefreshText();
    }

    public void ClearList() {
        Singleton<GameDataManager>.Instance.gameState.storyEventsOpeningHistory = new System.Collections.Generic.List<StoryEventName>();
        RefreshText();
    }
}
