/*
 * During Tune, picks one animator trigger for a tavern room: the unavailable trigger when the
 * level is unavailable and one is set, the default when the room level hasn't been reached,
 * otherwise the first satisfied roomStates entry or the default.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TavernRoomVariationSwitcher : Variative
{
    [SerializeField]
    private Animator roomAnimator;

    public Level roomLevel;

    public string unavailableRoomStateTrigger;
    public string defaultRoomStateTrigger;
    public List<TavernAnimationByCondition> roomStates;

    public override void Tune()
    {
        // With an empty unavailable trigger this branch is skipped and the checks below still run.
        if (!GameDataManager.Available(roomLevel) && !string.IsNullOrEmpty(unavailableRoomStateTrigger))
        {
            roomAnimator.SetTrigger(unavailableRoomStateTrigger);
            return;
        }

        // Compares enum order; with an empty history LastOrDefault gives the enum's zero value.
        if (GameDataManager.Instance.LevelCompletionHistory().LastOrDefault() < roomLevel)
        {
            roomAnimator.SetTrigger(defaultRoomStateTrigger);
            return;
        }

        var stateName = roomStates.FirstOrDefault(s => s.condition.Satisfied());

        if (stateName != null)
        {
            roomAnimator.SetTrigger(stateName.animationTriggerKey);
        }
        else
        {
            roomAnimator.SetTrigger(defaultRoomStateTrigger);
        }
    }
}
