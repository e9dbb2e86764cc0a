/*
 * Hides this item at scene start if it was already collected or is already in the inventory.
 */
using UnityEngine;

[RequireComponent(typeof(ItemInitScript))]
public class CollectionItemExistance : MonoBehaviour
{
	void Start ()
	{
		var itemInitScript = GetComponent <ItemInitScript>();
		if (Singleton<GameDataManager>.Instance.gameState.collectedItems[itemInitScript.itemTypeName] ||
		    SceneManager.inventory.Contains(itemInitScript.itemTypeName))
		{
			gameObject.SetActive(false);
		}
	}
}
