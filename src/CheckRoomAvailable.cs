/*
 * A condition comparing a level's availability with the expected flag, which defaults to true.
 */
using UnityEngine;

public class CheckRoomAvailable : Condition {

	public Level level;
	public bool available = true;

	public override bool Satisfied()
	{
		return GameDataManager.Available(level) == available;
	}
}
