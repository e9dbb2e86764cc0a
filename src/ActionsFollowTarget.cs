/*
 * Makes the child actions follow a target. Each visibility change reaches the bool overload with
 * true, so the handler assigns targetToFollow to every action's Follow component. The clearing
 * branch runs only when false is passed and no action is still visible.
 */
using System.Linq;
using UnityEngine;

public class ActionsFollowTarget : MonoBehaviour {
    private ActivatableAction[] actions;
    public Transform targetToFollow;

    /// <summary>
    /// Actions are gathered once, so children added later are not tracked.
    /// </summary>
    void Awake() {
        actions = GetComponentsInChildren<ActivatableAction>();
    }

    void OnEnable() {
        for (int i = 0; i < actions.Length; i++) {
            actions[i].VisibilityStateChanged += OnActionsVisibilityChanged;
        }
    }

    void OnDisable() {
        for (int i = 0; i < actions.Length; i++) {
            actions[i].VisibilityStateChanged -= OnActionsVisibilityChanged;
        }
    }

    private void OnActionsVisibilityChanged() {
        OnActionsVisibilityChanged(true);
    }

    private void OnActionsVisibilityChanged(bool visibility) {
        if (visibility) {
            StartFollow();
        } else if (!actions.Any(action => action.IsVisible)) {
            StopFollow();
        }
    }

    private void StartFollow() {
        for (int i = 0; i < actions.Length; i++) {
            actions[i].GetComponent<Follow>().target = targetToFollow;
        }
    }

    private void StopFollow() {
        for (int i = 0; i < actions.Length; i++) {
            actions[i].GetComponent<Follow>().target = null;
        }
    }
}
