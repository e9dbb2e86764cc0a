/*
 * Persists the alpha of the renderer's shared material. Awake caches the material, SaveToState
 * reads the colour's alpha, and LoadFromState writes it back through ChangeAlpha.
 */
using System;
using UnityEngine;

public class AlphaSaver : DieWithGloryScript
{
    [Serializable]
    public class State: ScriptState {
        public float alpha;
    }
    private Material mat;
    private const string COLOR_SAHDER_NAME = "_Color";
    public State state;
    public override void Awake() {
        base.Awake();
        mat = GetComponent<Renderer>().sharedMaterial;
    }

    override protected void LoadFromState(ScriptState scriptState) {
        state = scriptState as State;
        mat.ChangeAlpha(state.alpha);
    }

    public override ScriptState SaveToState() {
        // Only a material with a _Color property is read; otherwise the alpha already held in the
        // state is returned unchanged.
        if (mat.HasProperty(COLOR_SAHDER_NAME)) {
            state.alpha = mat.color.a;
        }
        return state;
    }
}
