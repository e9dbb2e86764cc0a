/*
 * One row of the save editor for a single trigger. SetTrigger must be called first: it stores the
 * model and name, labels the row, and shows the trigger's current story event from game state.
 * NextState then cycles the trigger through its variants' names followed by None, writing through
 * GameDataManager.SetTrigger.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class TriggerStateChanger : MonoBehaviour {
    public TriggerName triggerName;
    private TriggerModel trigger;

    public StoryEventName TriggerState {
        get {
            return Singleton<GameDataManager>.Instance.gameState.triggers[triggerName];
        }
        set {
            Singleton<GameDataManager>.Instance.SetTrigger(triggerName, value);
        }
    }

    public void SetTrigger(TriggerModel trigger) {
        this.trigger = trigger;
        triggerName = trigger.name;
        transform.Find("Trigger").GetComponent<Text>().text = trigger.name.ToString();
        SyncronizeUI();
    }

    void SyncronizeUI() {
        transform.Find("State").GetComponentInChildren<Text>().text = this.TriggerState.ToString();
    }

	public void NextState() {
        // For a trigger with variants A and B, the candidate list is [A, B, None], so None is
        // always one of the states.
        var possibleStates = trigger.variants.Select(sem => sem.name).ToList();
        possibleStates.Add(StoryEventName.None);
        this.TriggerState = possibleStates.next(this.TriggerState);
        // The label is refreshed from game state after writing, so it shows whatever SetTrigger
        // actually stored.
        SyncronizeUI();
    }
}
