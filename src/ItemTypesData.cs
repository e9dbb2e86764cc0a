/*
 * Holds the loaders for item types that need more setup, plus the lantern's flash coroutine. The
 * lantern's use starts Flash through SceneManager.gameAgent because a static class cannot run
 * coroutines itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ItemTypesData
{
	public static void Flashlight(ItemType x) {
		x.selfUsable = true;
		x.isCollectional = true;
		x.use = delegate(Vector2 point, Item item) {
			// слипаем полусферу, убираем её через секунду
			SceneManager.gameAgent.StartCoroutine(Flash(point));
			return true;
		};
		x.itemDialogue = "lanternDialogue";
	}

	public static IEnumerator Flash(Vector2 point)
	{
		float startTime = TimeManager.GameTime();
		float duration = 0.3f;
		float maxRadius = 10f;
		GameObject flashCircle = PoolManager.GetGameObject("Environment/FlashCircle");
		flashCircle.SetActive(true);
		flashCircle.transform.position = new Vector3(point.x, 
			point.y, 
			GameObject.FindWithTag("MainCamera").transform.position.z+ 0.75f);
		flashCircle.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		while(true)
		{
			// The radius grows linearly with game time: after 0.15 of 0.3 seconds, r = 10 * 0.15 /
			// 0.3 = 5. The scale is set before the end check, so the last frame can slightly
			// exceed 10.
			float r = maxRadius*(TimeManager.GameTime() - startTime)/duration;
			flashCircle.transform.localScale = new Vector3(r, r, r);
			if (TimeManager.GameTime() > startTime + duration)
			{
				// The circle then holds for one second of Unity scaled time before going back to
				// the pool.
				yield return new WaitForSeconds(1f);
				PoolManager.ReturnGameObject(flashCircle);
				yield break;
			}
			yield return null;
		}
	}

	public static void GoldenGoblet(ItemType x) {
		x.isCollectional = true;
		x.handStrategy = new ShowInHandViaObject();	
	}

	public static void PotWithBees (ItemType x) {
		x.selfUsable = true;
		x.spendable = true;
		x.use = delegate(Vector2 point, Item item) {
			// Uses the first Hive found in the scene. Detaching the nest lets it stay at the use
			// point.
			GameObject swarm = GameObject.FindObjectOfType<Hive>().nest;
			swarm.SetActive(true);
			swarm.transform.SetParent(null);
			swarm.transform.position = point;
			Debug.LogFormat("Use pot");
			swarm.GetComponent<SwarmVar2>().Release();
			return true;
		};
		x.itemDialogue = "potWithBeesDialogue";
	}
}
