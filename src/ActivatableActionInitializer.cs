/*
 * Moves this object to the item's x and y, keeping its own z, and links the action to that item.
 */
using UnityEngine;

public class ActivatableActionInitializer : MonoBehaviour {
    public ActivatableActionOnItem activatableAction;

    public virtual void Init(ItemInitScript item) {
        transform.position = new Vector3(item.transform.position.x, item.transform.position.y, transform.position.z);
        activatableAction.itemScript = item;
    }
}
