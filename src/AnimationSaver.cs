/*
 * Captures and restores an Animator's playback: its parameter values, its speed, and the state and
 * normalized time of each layer. Update counts frames and reports readiness through
 * GotReadyToSave, because ReadyToSave gates every snapshot. SaveToState refreshes the shared state
 * object through SyncStateWithAnimator before returning it. LoadFromState applies the speed, then
 * the parameters, then calls Play on each saved layer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimationSaver : DieWithGloryScript
{
    private Animator animator;
    private AnimationSaverState state = new AnimationSaverState();
    /// <summary>
    /// Counts frames since updates began; ReadyToSave becomes true once it reaches 2.
    /// </summary>
    private int cnt = 0;

    [Serializable]
    public class AnimationSaverState: ScriptState {
        [SerializeField]
        public List<LayerState> layerStates;
        public Map<string, object> parameters;
        public float speed;

        [Serializable]
        public class LayerState {
            public int stateNameHash;
            public float normalizedTime;

            public override string ToString () {
                return string.Format ("stateNameHash: {0}, normalizedTime: {1}", stateNameHash, normalizedTime);
            }
        } 
    }

    override protected void LoadFromState(ScriptState scriptState) {
        state = scriptState as AnimationSaverState;
        animator.speed = state.speed;
        // Walks the controller's current parameters and looks each one up by name in the saved
        // map, so saved entries with no matching parameter are ignored.
        foreach (var param in animator.parameters) {
            object value;
            value = state.parameters[param.name];
            // A null value leaves that parameter as it is.
            if (value != null) {
                switch (param.type) {
                    case AnimatorControllerParameterType.Bool:
                    animator.SetBool(param.name, (bool)value);
                        break;
                    case AnimatorControllerParameterType.Int:
                        animator.SetInteger(param.name, (int)value);
                        break;
                    case AnimatorControllerParameterType.Float:
                        animator.SetFloat(param.name, (float)value);
                        break;
                    // A trigger is saved as its current bool, so it fires again only if it was
                    // pending at save time.
                    case AnimatorControllerParameterType.Trigger:
                        if ((bool) value) {
                            animator.SetTrigger(param.name);
                        }
                        break;
                }
            }
        }
        // Layers are restored by index, so the saved order must match the animator's layers. Play
        // jumps straight into the saved state, and a normalizedTime of 0.5 resumes it halfway
        // through.
        for (int layer = 0; layer < state.layerStates.Count; layer++) {
            AnimationSaverState.LayerState layerState = state.layerStates[layer];
            animator.Play(layerState.stateNameHash, layer, layerState.normalizedTime);
        }
    }
    /// <summary>
    /// Rebuilds both the parameter map and the layer list on every call. Before ReadyToSave it
    /// returns early and leaves the previous snapshot in place.
    /// </summary>
    public void SyncStateWithAnimator() {
        if (!ReadyToSave()) {
            return;
        }
        state.parameters = new Map<string, object>();
        foreach (var param in animator.parameters) {
            object value = null;
            switch (param.type) {
                // if trigger was set it stays one frame + 1 before save, so it's ok
                case AnimatorControllerParameterType.Bool:
                case AnimatorControllerParameterType.Trigger:
                    value = animator.GetBool(param.name);
                    break;
                case AnimatorControllerParameterType.Int:
                    value = animator.GetInteger(param.name);
                    break;
                case AnimatorControllerParameterType.Float:
                    value = animator.GetFloat(param.name);
                    break;
            }
            state.parameters.Add(param.name, value);
        }
        state.speed = animator.speed;
        state.layerStates = new List<AnimationSaverState.LayerState>();
        for (int i = 0; i < animator.layerCount; i++) {
            bool isInTransition = animator.IsInTransition(i);
            // During a transition the destination state is recorded, so a load lands in the state
            // being entered rather than the one being left.
            AnimatorStateInfo currentState = isInTransition ?  animator.GetNextAnimatorStateInfo (i) : animator.GetCurrentAnimatorStateInfo (i);
            AnimationSaverState.LayerState layerState = new AnimationSaverState.LayerState();
            layerState.normalizedTime = currentState.normalizedTime;
            layerState.stateNameHash = currentState.fullPathHash;
            state.layerStates.Add(layerState);
        }
    }


    public override ScriptState SaveToState() {
        SyncStateWithAnimator();
        return state;
    }

    public override bool ReadyToSave() {
        return cnt >= 2; // чтобы аниматор уже обновился 
    }

    public override void Start() {
        animator = GetComponent<Animator>();
        base.Start();
    }

    public void Update() {
        // Counting continues every frame, so GotReadyToSave is called on each frame once ready,
        // not just the first time.
        cnt += 1;
        if (ReadyToSave()) {
            GotReadyToSave();
        }
    }

    public void DebugAnimationState() {
        // Inspects layer 0 only.
        var currentState = animator.GetCurrentAnimatorStateInfo(0);
        Debug.Log("Anim state: " + currentState.normalizedTime + ", " + currentState.fullPathHash);
    }
}
