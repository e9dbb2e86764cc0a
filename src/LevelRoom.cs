/*
 * Marks the tavern room for one level: the viking entering its 2D trigger makes the RoomSwitcher
 * switch to it, and each frame its MeshRenderer shadow shows only while that level is unavailable.
 */
using UnityEngine;

public class LevelRoom : MonoBehaviour 
{
	public Level level;

	RoomSwitcher roomSwitcher;

	MeshRenderer shadow;

	[SerializeField]
	public LocalizedAudioClip sigurdTellStoryVoice;
	[SerializeField]
	public LocalizedAudioClip sigurdLevelLoadingVoice;

	void Awake()
	{
		roomSwitcher = FindObjectOfType<RoomSwitcher>();
		shadow = GetComponentInChildren<MeshRenderer>();
	}

	void OnTriggerEnter2D (Collider2D other) 
	{
		if(other.gameObject == SceneManager.viking)
		{
			roomSwitcher.SwitchRoom(this);
		}
	}

	void Update()
	{
		if (shadow != null)
		{
			shadow.enabled = !GameDataManager.Available(level);
		}
	}
}
