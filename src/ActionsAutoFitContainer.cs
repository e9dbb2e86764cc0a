/*
 * Lays out the child actions in a centered horizontal row. The actions are collected once in
 * Awake. Whenever any of them changes visibility, the visible ones are spaced OFFSET apart along
 * local x, keeping their y and z. Hidden ones keep their positions.
 */
using System.Collections;
using UnityEngine;

public class ActionsAutoFitContainer : MonoBehaviour {
    private ActivatableAction[] actions;
    private const float OFFSET = 1.5f;

    void Awake() {
        actions = GetComponentsInChildren<ActivatableAction>();
    }

    void OnEnable() {
        for (int i = 0; i < actions.Length; i++) {
            actions[i].VisibilityStateChanged += OnActionsVisibilityChanged;
        }
    }

    private void OnActionsVisibilityChanged() {
        OnActionsVisibilityChanged(true);
    }

    private void OnActionsVisibilityChanged(bool visibility) {
        RepositionImmediate();
    }

    private void UpdatePositions() {
        StopAllCoroutines();
        StartCoroutine(RepositionRoutine());
    }

    private void RepositionImmediate() {
        int activeActionsCount = 0;
        for (int i = 0; i < actions.Length; i++) {
            if (actions[i].IsVisible) activeActionsCount++;
        }

        // Starts half the row's width left of center; e.g. three visible actions give -1.5, so
        // they land at -1.5, 0 and 1.5. With none visible, the loop below places nothing.
        float positionX = -OFFSET * (activeActionsCount - 1) / 2;
        int index = 0;
        for (int i = 0; i < actions.Length; i++) {
            if (actions[i].IsVisible) {
                float newPosX = positionX + index * OFFSET;
                actions[i].transform.localPosition = new Vector3(newPosX, actions[i].transform.localPosition.y, actions[i].transform.localPosition.z);
                index++;
            }
        }
    }

    private IEnumerator RepositionRoutine() {
        float progress = 0f;
        while (progress < 1f) {
            progress += Time.deltaTime;
            yield return null;
        }
    }

    void OnDisable() {
        for (int i = 0; i < actions.Length; i++) {
            actions[i].VisibilityStateChanged -= OnActionsVisibilityChanged;
        }
    }
}
