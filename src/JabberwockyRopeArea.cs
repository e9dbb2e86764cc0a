/*
 * A rope end where the jabberwocky can be hung. Activating it with the JABBERWOCKY item in the
 * inventory spends the item, kicks the rope's last chain with a torque impulse, hangs the creature
 * and fires onActivate. Activating it while active picks the creature back and clears the state.
 * SetActive marks the rope heavy and moves the creature under this transform at a fixed 90-degree
 * hang angle, or hides and detaches it on release. Update re-asserts the heavy flag every frame
 * while active.
 */
using UnityEngine;
using UnityEngine.Events;

public class JabberwockyRopeArea : ActivatableObject
{
    [System.Serializable]
    class State : ScriptState
    {
        public bool isActive;
    }

    public JabberwockyItem jabberwocky;
    public Rope rope;
    public UnityEvent onActivate;

    public bool IsActive { get; private set; }

    private const float HANG_TORQUE_FORCE = 7f;
    private readonly Vector3 JABBERWOCKY_HANG_ANGLES = new Vector3(0, 0, 90);
    //***********************************************************

    protected override ActivationResult ActivateInternal()
    {
        if(SceneManager.inventory.Contains(ItemName.JABBERWOCKY) && !IsActive)
        {
            SceneManager.inventory.Spend(ItemName.JABBERWOCKY);
            rope.endChain.rigidBody.AddTorque(HANG_TORQUE_FORCE, ForceMode2D.Impulse);
            SetActive(true);

            onActivate.Invoke();
            return ActivationResult.Successful;
        }
        else if (IsActive)
        {
            // Pick runs before SetActive(false) detaches the creature; it is visible at this
            // point, so the item goes back to the inventory.
            jabberwocky.Pick();
            SetActive(false);
            return ActivationResult.Successful;
        }
        return ActivationResult.Failed;
    }

    //***********************************************************

    public override ActivationResult Predict()
    {
        if (SceneManager.inventory.Contains(ItemName.JABBERWOCKY) && !IsActive)
        {
            return ActivationResult.Successful;
        }
        else if (IsActive)
        {
            return ActivationResult.Successful;
        }
        return ActivationResult.Failed;
    }

    //***********************************************************

    public override ScriptState SaveToState()
    {
        return new State()
        {
            isActive = IsActive
        };
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        var state = scriptState as State;
        if(state != null)
        {
            SetActive(state.isActive);
        }
    }

    //***********************************************************

    public void SetActive(bool active)
    {
        IsActive = active;
        rope.isHeavy = active;
        if (active)
        {
            jabberwocky.Hang();
            jabberwocky.transform.SetParent(this.transform);
            jabberwocky.transform.localPosition = Vector3.zero;
            jabberwocky.transform.localEulerAngles = JABBERWOCKY_HANG_ANGLES; 
			jabberwocky.SetVisible(true);
        }
        else
        {
            // Includes inactive children, and detaches the creature only if something under this
            // area is still a JabberwockyItem.
            if (GetComponentInChildren<JabberwockyItem>(true) != null)
            {
                jabberwocky.SetVisible(false);
                jabberwocky.transform.SetParent(null);
            }
        }
    }

    private void Update()
    {
        if (IsActive)
        {
            rope.isHeavy = true;
        }
    }

    //***********************************************************
}
