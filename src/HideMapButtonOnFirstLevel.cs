/*
 * Removes the map button at start on level Tar until the KilledByRedKnight story event has been
 * opened.
 */
using UnityEngine;

public class HideMapButtonOnFirstLevel : MonoBehaviour
{

    void Start()
    {
        if (LevelManager.Instance.CurrentLevel == Level.Tar && !GameDataManager.Instance.gameState.storyEventsOpened[StoryEventName.KilledByRedKnight])
        {
            Destroy(gameObject);
        }
    }
}
