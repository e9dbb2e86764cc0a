/*
 * An item check that also swaps a sprite as a side effect whenever the inventory check matches.
 */
using UnityEngine;

public class CheckItemSpriteSetter : CheckItem
{
    public Sprite itemActionIcon;
    public SpriteRenderer renderer;

    public override bool Satisfied()
    {
		if (have == SceneManager.inventory.Contains (item)) {
			
			// The action's visibility state is reset only when the icon actually changes, not on
			// every satisfied poll.
			if (renderer.sprite != itemActionIcon) {
				var button = renderer.GetComponent<ActivatableAction> ();
				if (button != null) {
					button.ResetVisibilityState ();
				}
			}
			renderer.sprite = itemActionIcon;

			return true;

        }
		return false;
    }
}
