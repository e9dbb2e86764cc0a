/*
 * Holds the current LevelRoom: Awake collects all rooms and starts in the last played level's
 * room, and SwitchRoom raises onSwitched with the old and new room only on a real change.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class RoomSwitcher : MonoBehaviour 
{	public LevelRoom room;
	public List<LevelRoom> rooms = new List<LevelRoom>();

    public event Action<LevelRoom, LevelRoom> onSwitched = (fromRoom, toRoom) => {
	};

	void Awake () 
	{
		rooms = FindObjectsOfType<LevelRoom>().ToList();
		room = GetRoomForLevel(Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.level);
	}

	public void SwitchRoom (LevelRoom room)
	{
		if(room != this.room)
		{
			LevelRoom fromRoom = this.room;
			this.room = room;
			Debug.Log("You are now in room "+room.level);
			onSwitched(fromRoom, room);
		}
	}

	public LevelRoom GetRoomForLevel(Level level)
	{
		// Falls back to the first room found when none matches the level; with no rooms at all,
		// First throws.
		return rooms.FirstOrDefault(x => x.level == level) ?? rooms.First();
	}
}
