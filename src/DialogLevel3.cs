/*
 * Starts level 3's dialogs: it plays levelStart once, adds afterCart when the last ending was the
 * cart, and sets GetSword when the red knight's sword is picked up.
 */
using UnityEngine;

public class DialogLevel3 : Dialog
{
	public override void Start()
	{
		base.Start();
		once("levelStart");
		var lastName = Singleton<LevelManager>.Instance.GetLastEndingName();
		if (lastName != StoryEventName.None && lastName == StoryEventName.Cart)
			once("afterCart");
		SceneManager.inventory.onPicked += item =>
		{
			if (item.Name == ItemName.RED_KNIGHT_SWORD)
				LevelManager.SetFact(Fact.GetSword);
		};
	}
}
