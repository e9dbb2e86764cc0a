/*
 * Turns a set of mesh renderers on or off when a chosen fact is done or undone. While enabled it
 * listens to LevelManager's fact events, and renderers change only when an event for its own
 * condition arrives, so enabling the component does not apply the rule by itself.
 */
using UnityEngine;

// Be careful: this component monitors static LevelManager's events and shoud be removed/disabled
// each time the host level has been restarted.
public class FactDisabler : MonoBehaviour {
    public enum BehaviourType { DisableWhenFactOn, EnableWhenFactOn }

    public BehaviourType behaviourType = BehaviourType.DisableWhenFactOn;
    public Fact condition;
    public MeshRenderer[] renderers;

    void Awake() {
        // An empty inspector list falls back to every MeshRenderer in the children.
        if (renderers == null || renderers.Length == 0) {
            renderers = GetComponentsInChildren<MeshRenderer>();
        }
    }

    void OnEnable() {
        Singleton<LevelManager>.Instance.OnFactDone += UpdateObjects;
        Singleton<LevelManager>.Instance.OnFactUndone += UpdateObjects;
    }
    void OnDisable() {
        if (Singleton<LevelManager>.Instance != null) {
            Singleton<LevelManager>.Instance.OnFactDone -= UpdateObjects;
            Singleton<LevelManager>.Instance.OnFactUndone -= UpdateObjects;
        }
    }

    void UpdateObjects(Fact fact) {
        if (fact == condition) {
            bool enable = (LevelManager.ContainsFact(condition) == (behaviourType == BehaviourType.EnableWhenFactOn));
            for (int i = 0; i < renderers.Length; i++) {
                renderers[i].enabled = enable;
            }
        }
    }
}
