/*
 * Condition satisfied when the game data marks the tavern room for levelForRoom as visited.
 */
using UnityEngine;

public class TavernRoomVisited : Condition
{
    public Level levelForRoom;

    public override bool Satisfied()
    {
        return Singleton<GameDataManager>.Instance.IsTavernRoomVisited(levelForRoom);
    }
}
