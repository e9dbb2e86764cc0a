/*
 * One-time trigger for when the viking enters carrying a low battery. It locks his controls, takes
 * the battery, strikes him with lightning and opens the portal to the present; a second later a
 * full battery is added. The lightning's ground-hit event then shows and opens the portal to the
 * past, shocks the viking, who then lies down, and unlocks controls. isUsed is saved, so the
 * strike does not repeat after loading.
 */
using UnityEngine;

public class LightningTriggerLevel3 : DieWithGloryScript
{
    [System.Serializable]
    public class State: ScriptState
    {
        public bool isUsed;
    }
    public Lightning lightning;
    public PortalGate portalToPast;
    public PortalGate portalToPresent;
    private State state = new State();

    protected override void LoadFromState(ScriptState scriptState)
    {
        state = ((State)scriptState);
    }

    public override ScriptState SaveToState()
    {
        return state;
    }

    private void OnEnable()
    {
        // Subscribed only while enabled, so GroundHitActions responds to strikes only while this
        // object is active.
        lightning.OnGroundHit += GroundHitActions;
    }

    private void OnDisable()
    {
        lightning.OnGroundHit -= GroundHitActions;
    }

    public override void Start()
    {
        base.Start();
        // The past portal stays hidden until the ground hit shows it.
        portalToPast.gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (ReferenceEquals(SceneManager.viking, other.gameObject) && !state.isUsed
            && SceneManager.inventory.Contains(ItemName.LOW_BATTERY))
        {
            SceneManager.vikingControl.LockControlsBy(this);
            // Clearing moveCommand stops any walk in progress, so the viking stays where the
            // strike lands.
            SceneManager.vikingControl.moveCommand = null;

            SceneManager.inventory.Spend(ItemName.LOW_BATTERY, true);
            TimeManager.Wait(1f).Then(delegate
            {
                SceneManager.inventory.Pick(new Item(ItemName.BATTERY), true);
            }).Done();
            lightning.Hit(other.gameObject.transform.position);
            portalToPresent.OpenPortal();
            state.isUsed = true;
        }
    }

    private void GroundHitActions()
    {
        portalToPast.gameObject.SetActive(true);
        portalToPast.OpenPortal();
        SceneManager.vikingControl.HitByElectricity(1.5f, () => SceneManager.vikingControl.LieDownForDuration(1));
        SceneManager.vikingControl.UnlockControls(this);
    }
}
