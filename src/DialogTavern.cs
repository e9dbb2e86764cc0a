/*
 * Tavern dialog that gathers trigger state changes from dialog result nodes into pending maps,
 * writes them into the game state when a commit result arrives, and drops them when the dialog
 * ends. It also replaces any condition checker passed to runDialog. The replacement builds text
 * facts from the game state (level completion, level-session triggers, opened story events,
 * current room) and tests a condition by exact string match.
 */
using UnityEngine;
using System.Collections.Generic;
using RSG;
using System;
using System.Linq;
using SimpleJSON;

public class DialogTavern : Dialog {
	private const string ROOM_CONDITION_PREFIX = "on ";
	private const string ROOM_CONDITION_SUFFIX = " room";

	private const string IS_COMPLETED = " is completed";
	private const string IS_NOT_COMPLETED = " is not completed";

	private const string STORY_EVENT = "story event ";

	private const string IS_OPENED = " is opened";


	public override void Awake()
	{
		base.Awake();
		roomSwitcher = FindObjectOfType<RoomSwitcher>();
		DialogManager.onResultNodeEvent += OnResultNode;
		DialogManager.onDialogEnded += OnDialogEnded;
		
	}

	protected void OnDestroy()
	{
		DialogManager.onResultNodeEvent -= OnResultNode;
		DialogManager.onDialogEnded -= OnDialogEnded;
	}

	private void OnDialogEnded() {
		// Changes not committed before the dialog ends are discarded here.
		triggerChangeTransaction = new Map<TriggerName, StoryEventName>();
		declaredTriggerChangeTransaction = new Map<TriggerName, StoryEventName>();
	}

	Map<TriggerName, StoryEventName> triggerChangeTransaction = new Map<TriggerName, StoryEventName>();
	Map<TriggerName, StoryEventName> declaredTriggerChangeTransaction = new Map<TriggerName, StoryEventName>();
	void OnResultNode(JSONNode result){
		Debug.LogFormat("OnResultNode: {0}", result);
		// Commit is handled before this node's own trigger entries, so a node that both commits
		// and sets a trigger leaves that new entry pending.
		if(result.Value == "commit"){
			CommitTriggerChangeTransaction();
		}
		if(result["trigger"] != null){
			// Enum.Parse needs an exact member name and throws otherwise. Both trigger forms read
			// their new state from the state key, and a later value for the same trigger replaces
			// an earlier one.
			TriggerName trigger = (TriggerName) System.Enum.Parse(typeof(TriggerName), (string)result["trigger"]);
			StoryEventName state = (StoryEventName) System.Enum.Parse(typeof(StoryEventName), (string)result["state"]);
			triggerChangeTransaction[trigger] = state;
			Debug.LogFormat("Trigger set");
		}
		if(result["declaredTrigger"] != null){
			TriggerName trigger = (TriggerName) System.Enum.Parse(typeof(TriggerName), (string)result["declaredTrigger"]);
			StoryEventName state = (StoryEventName) System.Enum.Parse(typeof(StoryEventName), (string)result["state"]);
			declaredTriggerChangeTransaction[trigger] = state;
			Debug.LogFormat("Declared trigger set");
		}
	}
	/// <summary>
	/// The maps are not cleared here, so a second commit in the same dialog writes the earlier
	/// entries again.
	/// </summary>
	public void CommitTriggerChangeTransaction(){
		triggerChangeTransaction.Each((trigger, state)=>{
			Singleton<GameDataManager>.Instance.gameState.levelSessionTriggers[trigger] = state;
		});
		declaredTriggerChangeTransaction.Each((trigger, state)=>{
			Singleton<GameDataManager>.Instance.gameState.levelSessionDeclaredTriggers[trigger] = state;
		});
	}
	

	private RoomSwitcher roomSwitcher;

	public override IPromise runDialog(string key, Action<string> onResult = null, Func<string, bool> conditionChecker = null, Action after = null) {
		// The caller's conditionChecker is always ignored in favour of ConditionChecker.
		return base.runDialog(key, onResult, ConditionChecker, after);
	}

	public List<string> GetCurrentConditions() {
		List<string> res = new List<string>();
		Singleton<GameDataManager>.Instance.CurrentGameModel.levels.ForEach(level => {
			if (Singleton<GameDataManager>.Instance.LevelCompleted(level.name)) {
				res.Add(level.name + IS_COMPLETED);
			} else {
				res.Add(level.name + IS_NOT_COMPLETED);
			}
			level.triggers.ForEach(trigger => {
				res.Add(string.Format("level session declared trigger {0} is in state {1}", trigger.name, Singleton<GameDataManager>.Instance.gameState.levelSessionDeclaredTriggers[trigger.name]));
				res.Add(string.Format("level session trigger {0} is in state {1}", trigger.name, Singleton<GameDataManager>.Instance.gameState.levelSessionTriggers[trigger.name]));
			});
		});
		Extensions.GetValues<StoryEventName>().ToList().ForEach(ev => {
			if (Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[ev]) {
				res.Add(STORY_EVENT + ev.ToString() + IS_OPENED);
			} else {
				res.Add(STORY_EVENT + ev.ToString() + " is not opened");
			}
		});
		// For a room whose level is L, this adds "on L room".
		res.Add(ROOM_CONDITION_PREFIX + roomSwitcher.room.level + ROOM_CONDITION_SUFFIX);
		return res;
	}

	public bool ConditionChecker(string condition) {
		// Rebuilds the whole list on each call; a condition matches only if it equals one entry
		// exactly, including case.
		return GetCurrentConditions().Contains(condition);
	}
}
