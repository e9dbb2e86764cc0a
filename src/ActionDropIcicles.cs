/*
 * Enabled while the horn is held; executing runs the base action and activates the icicles, found
 * in the scene if unassigned.
 */
using UnityEngine;

public class ActionDropIcicles : ActivatableAction {
    public Icicles icicles;

    void Start() {
        if (icicles == null) {
            icicles = FindObjectOfType<Icicles>();
        }
    }

    protected override void ExecuteAction() {
        base.ExecuteAction();
        icicles.Activate();
    }

    public override bool IsActionEnabledForInteraction() {
        if (SceneManager.inventory.Contains(ItemName.HORN)) {
            return true;
        }
        return false;
    }
}
