/*
 * Points the camera bounds at this object whenever its room becomes current, at Start or on a
 * switch into it, then has CameraFollow reinitialise its bounds.
 */
using UnityEngine;

public class LimitCameraByLevelRoom : MonoBehaviour
{
	public LevelRoom room;

	private CameraFollow cameraFollow;
	private RoomSwitcher roomSwitcher;
	private CameraBounds cameraBounds;
	private GameObject cameraLevelBoundsObject;

	void Awake () 
	{
		cameraFollow = FindObjectOfType<CameraFollow>();
		roomSwitcher = FindObjectOfType<RoomSwitcher>();
		roomSwitcher.onSwitched += OnRoomSwitched;
		cameraBounds = FindObjectOfType<CameraBounds>();
	}

	void Start () 
	{
		// This works at Start because every Awake, including RoomSwitcher's setting of room, runs
		// before any Start.
		if(roomSwitcher.room == room)
		{
			cameraBounds.desiredBounds = gameObject;
			cameraFollow.InitBounds();
		}
	}

	void OnRoomSwitched (LevelRoom fromRoom, LevelRoom toRoom)
	{
		if(toRoom == room)
		{
			cameraBounds.desiredBounds = gameObject;
			cameraFollow.InitBounds();
		}
	}
}
