/*
 * Offered after the fall into the rift while no axe is held; executing records the attempt, turns
 * the viking to the tree and starts a looped thought.
 */
using UnityEngine;

public class ActionCutWithHand : ActivatableAction {
    public CutDownTheTree treeScript;

    protected override void ExecuteAction() {
        LevelManager.SetFact(Fact.SigurdTriedToCutTreeWithHand, true);

        SceneManager.viking.GetComponent<FacingFlipper>().FlipToTarget(treeScript.gameObject);
        // The base action and tree activation wait for the thought's callback.
        SceneManager.viking.GetComponent<ThinkingCharacter>().Think(Thoughts.NEAR_TREE, true, new System.Action(() => {
            base.ExecuteAction();
            treeScript.Activate();
        }), looped: true);
    }

    public override bool IsActionEnabledForInteraction() {
        if (!SceneManager.inventory.Contains(ItemName.AXE) && LevelManager.ContainsFact(Fact.SigurdFallToRift)) {
            return true;
        }
        return false;
    }
}
