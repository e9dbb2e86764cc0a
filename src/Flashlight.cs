using System.Collections;
using UnityEngine;

public static class Flashlight 
{
	public static void HighLightItem(GameObject item)
	{
		SceneManager.gameAgent.StartCoroutine(HighLightItemProcess(item));
	}

	/// <summary>
	/// Attaches a highlight to the item's ImageMarker child when it has one, otherwise to the item
	/// itself, and removes it after one second.
	/// </summary>
	private static IEnumerator HighLightItemProcess(GameObject item) {
		// get children image marker or object of math found and add light over image composed with item
		var itemImageMarker = item.GetComponentInChildren<ImageMarker>();
		var itemImage = (itemImageMarker != null) ? itemImageMarker.gameObject : item;
		var highLight = PoolManager.GetGameObject("Environment/ItemHighlight");
		// False keeps the highlight's local transform, so it sits relative to the image rather
		// than at its old world position.
		highLight.transform.SetParent(itemImage.transform, false);
		LightOverFadeHelper.LightOverFade(itemImage);
		yield return new WaitForSeconds(1f);
		PoolManager.ReturnGameObject(highLight);
		LightOverFadeHelper.CancelLightOverFade(itemImage);
	}
}
