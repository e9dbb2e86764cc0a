/*
 * After a completed level, plays the completion clip and mutes the music, then after two seconds
 * calls FadeInMusicVolume with the same two seconds unless the player has muted music.
 */
using System.Collections;
using UnityEngine;

public class TavernLevelCompletionSound : MonoBehaviour
{
	public AudioSource audioSource;

	private const float MUSIC_FADE_DELAY = 2.0f;

	private void Start()
	{
		if (Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.isCompleted)
		{
			StartCoroutine(PlaySoundRoutine());
		}
	}

	private IEnumerator PlaySoundRoutine()
	{
		audioSource.Play();
		Singleton<AudioManager>.Instance.MuteMusicVolume(true);
		yield return new WaitForSeconds(MUSIC_FADE_DELAY);
		if (!Singleton<GameDataManager>.Instance.appState.isMusicMuted)
		{
			Singleton<AudioManager>.Instance.FadeInMusicVolume(MUSIC_FADE_DELAY);
		}
	}
}
