/*
 * Save editor screen. Start goes through each level of the current game model. For each level it
 * adds one toggle per distinct story event from its endings and trigger variants, and one state
 * switcher per trigger, all taken from the pool and placed under StoryEventsList and TriggerList.
 * The toggles write straight into the opened-events map. SaveAndReturn copies the edited triggers
 * into both level-session trigger maps, saves, and runs the map. NewGame and ResetAppState act
 * only after confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SaveEditor : MonoBehaviour {
    public ConfirmationPanel confirmationPanel;
    GameObject storyEventsList;
    GameObject triggerList;

	void Start () {
        storyEventsList = GameObject.Find("StoryEventsList");
        triggerList = GameObject.Find("TriggerList");
        Singleton<GameDataManager>.Instance.CurrentGameModel.levels.ForEach(levelModel => {
            // The set is per level, so an event that is both an ending and a variant, or a variant
            // of several triggers, gets one toggle. An event listed in two levels still gets two.
            HashSet<StoryEventModel> storyEvents = new HashSet<StoryEventModel>();
            levelModel.endings.ForEach(ending => storyEvents.Add(ending));
            levelModel.triggers.ForEach(trigger => {
                storyEvents.UnionWith(trigger.variants);
                AddTriggerStateSwitcher(trigger);
            });
            // HashSet order is unspecified, so the toggle order doesn't follow the order in the
            // model.
            storyEvents.ToList().ForEach(AddStoryEventSwitcher);
        });
    }

    void AddStoryEventSwitcher(StoryEventModel storyEvent) {
        var eventDisplay = PoolManager.GetGameObject("UI/SaveEditor/EndingOpener");

        eventDisplay.transform.SetParent(storyEventsList.transform);
        eventDisplay.transform.Find("Label").GetComponent<Text>().text = storyEvent.name.ToString();
        // Every listed event must be a key in storyEventsOpened. isOn is set before the listener
        // is added, so this first assignment writes nothing back.
        eventDisplay.GetComponent<Toggle>().isOn = Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[storyEvent.name];
        eventDisplay.GetComponent<Toggle>().onValueChanged.AddListener(value => {
            Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[storyEvent.name] = value;
            // Turning a toggle on also calls OpenStoryEvent; turning it off only clears the map
            // entry.
            if (value) Singleton<GameDataManager>.Instance.OpenStoryEvent(storyEvent.name);
        });
    }

    void AddTriggerStateSwitcher(TriggerModel trigger) {
        var triggerSwitcher = PoolManager.GetGameObject("UI/SaveEditor/TriggerStateEditor");
        triggerSwitcher.transform.SetParent(triggerList.transform);
        triggerSwitcher.GetComponent<TriggerStateChanger>().SetTrigger(trigger);
    }

    public void SaveAndReturn() {
        // Both level-session maps are set from the triggers edited on this screen before saving,
        // so the next level session starts from the edited values.
        Singleton<GameDataManager>.Instance.gameState.levelSessionTriggers = Singleton<GameDataManager>.Instance.gameState.triggers.Clone();
        Singleton<GameDataManager>.Instance.gameState.levelSessionDeclaredTriggers = Singleton<GameDataManager>.Instance.gameState.triggers.Clone();
        Singleton<GameDataManager>.Instance.Save();
        Singleton<LevelManager>.Instance.RunLevel(Level.Map);
    }

    public void NewGame() {
        confirmationPanel.Show(ConfirmationPanel.Type.RESET_PROGRESS, () => {
            // Runs only after the reset is confirmed: a new game first, then the app state reset,
            // then the editor level again.
            Singleton<GameDataManager>.Instance.NewGame();
            Singleton<GameDataManager>.Instance.ResetAppState();
            Singleton<LevelManager>.Instance.RunLevel(Level.Editor);
        });
    }

    public void ResetAppState() {
        confirmationPanel.Show(ConfirmationPanel.Type.RESET_PROGRESS, () => {
            Singleton<GameDataManager>.Instance.ResetAppState();
            Singleton<LevelManager>.Instance.RunLevel(Level.Editor);
        });
    }
}
