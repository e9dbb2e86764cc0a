/*
 * Swaps the camera between two collider bounds and keeps that choice in the saved state. Switch
 * points CameraBounds at the chosen collider for both strict and desired bounds before
 * CameraFollow reloads its rectangles, and loading a saved state replays Switch.
 */
using UnityEngine;

public class CameraBoundsSwitcher : DieWithGloryScript {
    public CameraFollow camera;
    public CameraBounds bounds;
    [SerializeField]
    private BoxCollider2D defaultBound;
    [SerializeField]
    private BoxCollider2D switchedBound;

    private bool isSwitched = false;

    [System.Serializable]
    class State : ScriptState {
        public bool isSwitched;
    }

    protected override void LoadFromState(ScriptState scriptState) {
        // A state of any other type casts to null and is skipped.
        State state = scriptState as State;
        if (state != null) {
            Switch (state.isSwitched);
        }
    }

    public override ScriptState SaveToState() {
        return new State {
            isSwitched = this.isSwitched
        };
    }

    public void Switch (bool swtch) {
        isSwitched = swtch;
        bounds.strictBounds = (isSwitched) ? switchedBound.gameObject : defaultBound.gameObject;
        bounds.desiredBounds = bounds.strictBounds;
        camera.InitBounds();
    }
}
