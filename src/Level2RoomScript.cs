/// <summary>
/// Forwards the skeleton drink callback, invoked by name, to the skeleton sound.
/// </summary>
public class Level2RoomScript : UnityEngine.MonoBehaviour {

	public DrinkingSkeletonSound drinkingSkeletonSound;

	private void SkeletonDrinkAnimationEvent()
	{
		drinkingSkeletonSound.PlaySkeletonDrinkSound();
	}
}
