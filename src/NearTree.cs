/*
 * When the viking enters without the axe and the last ending was falling into the abyss, he thinks
 * the near-tree hint; in any other case nothing happens.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class NearTree : MonoBehaviour
{
	protected virtual void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject == SceneManager.viking)
		{
			if (!SceneManager.inventory.Contains(ItemName.AXE) && Singleton<LevelManager>.Instance.GetLastEndingName() == StoryEventName.FallToAbyss)
			{
				SceneManager.viking.GetComponent<ThinkingCharacter>().Think(Thoughts.NEAR_TREE, true, null, true, false, null, false, true);
			}
		}

	}

}
