/*
 * Starts the level's opening dialog once, then plays a dialog whenever the player picks up one of
 * three particular items.
 */
using UnityEngine;

public class DialogLevel4 : Dialog
{
	private const string MAGNET_FISHING_ROD_DIALOG = "magnetFishingRodPicked";
	private const string DISGUISE_DIALOG = "disguisePicked";
	private const string MEAT_DIALOG = "meatPicked";	

	public override void Start ()
	{ 
		base.Start();
		once("levelStart");
		SceneManager.inventory.onPicked += StartItemsDialogue;
	}

	private void StartItemsDialogue (Item item)
	{
		// Items other than these three start no dialog.
		switch(item.Name) {
		case ItemName.MAGNET_FISHING_ROD:
			DialogManager.RunDialog(MAGNET_FISHING_ROD_DIALOG);
			break;
		case ItemName.TRIBESMEN_COSTUME:
			DialogManager.RunDialog(DISGUISE_DIALOG);
			break;
		case ItemName.MEAT:
			DialogManager.RunDialog(MEAT_DIALOG);
			break;
		default:
			break;
		}
	}

	private void OnDisable ()
	{
		// Unsubscribes only while the inventory exists, so the handler does not stay attached
		// after this component is disabled.
		if (SceneManager.inventory != null)
		{
			SceneManager.inventory.onPicked -= StartItemsDialogue;
		}
	}
}
