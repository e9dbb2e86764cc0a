/*
 * Makes the viking think about the rift when he enters without the axe. The first time that
 * thought starts, the listener sets SigurdThinkAboutRift and removes itself.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class NearRift : MonoBehaviour
{
	private ThinkingCharacter vikingThinkScript;

	void Start()
	{
		vikingThinkScript = SceneManager.viking.GetComponent<ThinkingCharacter>();
		Action<string> riftThought = null;
		riftThought = (string result) =>
		{
			// onStartThinking passes a string, so the thought is matched by its string value.
			if (result.Equals(Extensions.GetStringValue(Thoughts.NEAR_RIFT)))
			{
				LevelManager.SetFact(Fact.SigurdThinkAboutRift, true);
				vikingThinkScript.onStartThinking -= riftThought;
			}
		};
		vikingThinkScript.onStartThinking += riftThought;
	}

	protected virtual void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject == SceneManager.viking)
		{
			if (!SceneManager.inventory.Contains(ItemName.AXE))
			{
				vikingThinkScript.Think(Thoughts.NEAR_RIFT, true, null, true, false, null, false, true);
			}
		}
	}
}
