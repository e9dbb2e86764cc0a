/*
 * Enabled while the horn is held; executing runs the base action and activates the crow, found in
 * the scene if unassigned.
 */
using UnityEngine;

public class ActionFearCrow : ActivatableAction {
    public Crow crow;

    void Start() {
        if (crow == null) {
            crow = FindObjectOfType<Crow>();
        }
    }

    protected override void ExecuteAction() {
        base.ExecuteAction();
        crow.Activate();
    }

    public override bool IsActionEnabledForInteraction() {
        if (SceneManager.inventory.Contains(ItemName.HORN)) {
            return true;
        }
        return false;
    }
}
