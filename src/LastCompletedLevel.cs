/*
 * A condition holding when the most recently completed level in the history equals the given
 * level.
 */
using UnityEngine;
using System.Linq;

public class LastCompletedLevel : Condition
{
	public Level level;

	public override bool Satisfied()
	{
		return Singleton<GameDataManager>.Instance.LevelCompletionHistory().LastOrDefault() == level;
	}
}
