/*
 * Registers a camera order with the scene's CameraFollow provider at start, and saves and restores
 * only whether that order is active, through a serializable State.
 */
using UnityEngine;

public class CameraOffer : DieWithGloryScript {

	public CameraOrderSetter valueSetter = new CameraOrderSetter(10,false,new CameraOrder(null,1f));

	State state = new State();

	public override ScriptState SaveToState() {
        // state.active is refreshed from the setter only when saving, so between saves it can
        // differ from valueSetter.Active.
        state.active = valueSetter.Active;
		return state;
	}

    protected override void LoadFromState(ScriptState scriptState) {
        state = (State)scriptState;
        valueSetter.Active = state.active;
    }

	public override void Start() {
		base.Start();
		FindObjectOfType<CameraFollow>().orderProvider.AddValueSetter(valueSetter);
	}

	[System.Serializable]public class State : ScriptState {
        public bool active;
	}

}

[System.Serializable]
public class CameraOrderSetter : ValueSetter<CameraOrder> {
	public CameraOrderSetter(int priority,bool active,CameraOrder value) : base(priority,active,value) {}
}
