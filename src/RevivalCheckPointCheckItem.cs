/*
 * Checkpoint that registers itself only while the inventory holds checkedItem; otherwise the
 * viking records failCheckpoint as his last checkpoint.
 */
using UnityEngine;

public class RevivalCheckPointCheckItem : RevivalCheckpoint {
    public ItemName checkedItem;
    public RevivalCheckpoint failCheckpoint;

    protected override RevivalCheckpoint GetRevivalCheckpoint() {
        return SceneManager.inventory.Contains(checkedItem) ? this: failCheckpoint;
    }
}
