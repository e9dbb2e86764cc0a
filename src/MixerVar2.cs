/*
 * Runs a mixer that starts with a battery fitted and lets the player remove it once. Activating it
 * with the battery in plays a dialog whose callback moves the battery into the inventory and sets
 * noDialog, after which activation fails silently. Hitting the ground instead throws a pooled
 * battery out and clears batteryIn without setting noDialog, so later activations play the
 * no-battery dialog.
 */
using UnityEngine;
using Prime;

public class MixerVar2 : ActivatableObject
{
	#region State class
	[System.Serializable]
	public class State: ScriptState
	{
		public bool noDialog = false;
		public bool batteryIn = true;
		public bool batteryLow = true;
	}
	#endregion
	
	public GameObject battery;
	private State state = new State();

	public override ScriptState SaveToState()
	{
		return state;
	}
	
	protected override void LoadFromState(ScriptState scriptState)
	{
		state = scriptState as State;
        battery.SetActive(state.batteryIn);
	}
	
	public override void Start()
	{
		base.Start();
	}

	protected override ActivationResult ActivateInternal()
	{
		if (state.batteryIn && !state.noDialog)
		{
            SceneManager.Dialogs.script.many("mixerWithBattery", delegate(string result)
			{
                TakeOutBattery();
            });
			return ActivationResult.Successful;
		}
		else if (!state.batteryIn && !state.noDialog)
		{
            SceneManager.Dialogs.script.many("mixerWithoutBattery");
            return ActivationResult.Failed;
		}

		return ActivationResult.Failed;
	}

	public void OnCollidedWithGround()
	{
        if (state.batteryIn)
            DropBattery();
	}

	private void DropBattery()
	{
		state.batteryIn = false;

		GameObject pooledBattery = PoolManager.GetGameObject("Environment/Level3/Battery");
		Rigidbody2D pooledBatteryBody = pooledBattery.GetComponentInChildren<Rigidbody2D>();
        pooledBatteryBody.transform.position = transform.position;
        // Launches the loose battery from the mixer's position with a velocity of (10, 10), up and
        // to the right.
        pooledBatteryBody.velocity = new Vector2(10, 10);
		
		battery.SetActive(false);
	}
    
    private void TakeOutBattery()
    {
        state.batteryIn = false;
        state.noDialog = true;
        
        SceneManager.inventory.Pick(ItemName.BATTERY);
    }
}
