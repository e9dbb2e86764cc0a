/*
 * Keeps its object only when the saved last playable level equals lastPlayedLevel.
 */
using UnityEngine;

public class ExistsWhenLastPlayedLevel : ExistsDependingOnStory 
{
    public Level lastPlayedLevel;

	protected override bool Exists ()
	{
		return GameDataManager.Instance.gameState.lastPlayableLevelData.level == lastPlayedLevel;
	}
}
