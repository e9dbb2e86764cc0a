/*
 * Enables cutting only while the axe is held and the tree-cut fact is unset; executing runs the
 * base action, then activates the tree.
 */
using UnityEngine;

public class ActionCutTreeWithAxe : ActivatableAction {
    public CutDownTheTree treeScript;

    protected override void ExecuteAction() {
        base.ExecuteAction();
        treeScript.Activate();
    }

    public override bool IsActionEnabledForInteraction() {
        if (SceneManager.inventory.Contains(ItemName.AXE) && !LevelManager.ContainsFact(Fact.SigurdCuttedTree)) {
            return true;
        }
        return false;
    }
}
