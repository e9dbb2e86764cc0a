/*
 * On Awake, lays the viking down, forces his animation to update, plays the localized intro video
 * and stands him up in its completion callback.
 */
using UnityEngine;

public class IntroStarterLevel1 : MonoBehaviour
{
	public VideoPlayer videoPlayer;
	public LocalizedString videoPath;

	private void Awake()
	{
		PlayIntro();
	}

	public void PlayIntro()
	{
		SceneManager.vikingControl.LieDown(true);
		SceneManager.vikingControl.UpdateAnimationForcibly();

		videoPlayer.PlayVideo(videoPath.GetValue(), false, true, ()=>
		{
			SceneManager.vikingControl.StandUp();
		});
	}
}
