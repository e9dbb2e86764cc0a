/*
 * An axe item that can't be used until it is dropped. Drop sets onGround and plays the drop
 * animation, and Predict reports success only while onGround is true, which is also the only saved
 * value.
 */
using UnityEngine;

public class AxeLevel5 : ItemInitScript
{
    [SerializeField]
    private Animator animator;
    
    private const string DROP_ANIMATOR_TRIGGER = "Drop";
	
	private AxeLevel5.State state = new AxeLevel5.State();
	
	protected override void LoadFromState(ScriptState scriptState)
	{
		state = scriptState as AxeLevel5.State;
    }
	public override ActivationResult Predict()
	{
		return state.onGround ? ActivationResult.Successful : ActivationResult.Failed;	
	}
	public override ScriptState SaveToState()
	{
		 return state;

    }
	
	public void Drop()
	{
		state.onGround = true;
		animator.SetTrigger(DROP_ANIMATOR_TRIGGER);
	}
	
	[System.Serializable]
	public class State: ScriptState
	{
		public bool onGround;
	}
}
