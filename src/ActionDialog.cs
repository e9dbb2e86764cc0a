/*
 * Always-enabled action that runs the base action, then starts the dialog named by the serialized
 * key.
 */
using UnityEngine;

public class ActionDialog : ActivatableAction {
    [SerializeField]
    string dialogKey;

    protected override void ExecuteAction() {
        base.ExecuteAction();
        SceneManager.Dialogs.script.many(dialogKey);
    }

    public override bool IsActionEnabledForInteraction() {
        return true;
    }
}
