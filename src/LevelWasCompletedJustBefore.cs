/*
 * Condition that is satisfied unless the last loaded scene is the given level and the last
 * playable level data shows that same level completed. Calling SetCheckActive(false) skips the
 * check, and the condition is always satisfied.
 */
using UnityEngine;

public class LevelWasCompletedJustBefore : Condition
{
    public Level level;
    private bool isActivated = true;

    public override bool Satisfied()
    {
        if (isActivated)
        {
            LastPlayableLevelData lastData = Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData;
            bool completedJustBefore = Singleton<GameDataManager>.Instance.LastLoadedScene() == level
                && lastData.isCompleted
                && lastData.level == level;
            return !completedJustBefore;
        }
        return true;
    }

    public void SetCheckActive(bool active)
    {
        isActivated = active;
    }
}
