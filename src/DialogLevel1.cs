/*
 * Level-one dialog that shows the opening thought the first time the viking stands up after Start,
 * and skips the nearRift dialog once a Tree fact is in the session.
 */
using System;
using RSG;
using UnityEngine;

public class DialogLevel1 : Dialog
{
	public override void Start()
	{
		base.Start();
		Action onStandUp = null;
		onStandUp = () =>
		{
			var vikThink = SceneManager.viking.GetComponent<ThinkingCharacter>();
			vikThink.Think(Thoughts.LEVEL1_START, false, Singleton<UIManager>.Instance.DieText.ShowDieTitle, true, false, null, false, true);
			// The handler removes itself so the start thought appears only once.
			SceneManager.vikingControl.onStandUp -= onStandUp;
		};

		SceneManager.vikingControl.onStandUp += onStandUp;
	}

	public override IPromise runDialog(string key, Action<string> onResult = null, Func<string, bool> conditionChecker = null, Action after = null)
	{
		// Looks up the raw string key Tree in the session facts and returns an already resolved
		// promise, so callers chaining on it continue at once.
		if(key == "nearRift" && Singleton<LevelManager>.Instance.levelSession.Facts.ContainsKey("Tree"))
		{
			return Promise.Resolved();
		}
		return base.runDialog(key, onResult, conditionChecker, after);
	}
}
