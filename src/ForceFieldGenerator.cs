/*
 * Runs a two-step device: the player first powers it by spending a battery item, then switches it
 * on once the QuestTurnOnShield fact exists. ActivateInternal and Predict apply the same checks in
 * the same order, so the prediction matches what activation would do. The property setters fire
 * animator triggers and level facts only when the value actually changes, and switching on is
 * accepted only while powered. Switching on runs a four-second coroutine that locks the player's
 * controls and enables the camera offer, then releases both.
 */
using System.Collections;
using UnityEngine;


public class ForceFieldGenerator : ActivatableObject
{
    //Components links
    [SerializeField] private Animator animator;
    [SerializeField] private GameObject battery;

    //Runtime variables
    bool _isPowered;
    bool _isActivated;

    //Animator variables
    private const string IDLE_ANIMATOR_TRIGGER = "Idle";
    private const string ACTIVATE_ANIMATOR_TRIGGER = "Activate";

    //Extensions
    CameraOffer cameraOffer;

    public override void Awake()
    {
        base.Awake();
        cameraOffer = GetComponent<CameraOffer>();
    }

    public bool IsPowered
    {
        get { return _isPowered; }
        set
        {
            // Setting the same value again does nothing, so the trigger and the ShieldIsPowered
            // fact fire once per change; powering off only hides the battery.
            if (value != _isPowered)
            {
                _isPowered = value;
                battery.SetActive(_isPowered);

                if (_isPowered)
                {
                    animator.SetTrigger(IDLE_ANIMATOR_TRIGGER);
                    LevelManager.SetFact(Fact.ShieldIsPowered, true);
                }
            }
        }
    }

    public bool IsActivated
    {
        get { return _isActivated; }
        set
        {
            // Requests are ignored while unpowered, so this flag can become true only after
            // IsPowered has been set.
            if (value != _isActivated && IsPowered)
            {
                _isActivated = value;
                animator.SetTrigger(_isActivated ? ACTIVATE_ANIMATOR_TRIGGER : IDLE_ANIMATOR_TRIGGER);

                if (_isActivated)
                    LevelManager.SetFact(Fact.QuestTurnOnShield, false);
            }
        }
    }

    protected override ActivationResult ActivateInternal()
    {
        // The battery check comes first: with the item and no power, the call powers the device
        // and consumes the item, then returns PartialSuccess, so a second activation is needed to
        // switch the field on.
        if (SceneManager.inventory.Contains(ItemName.SHIELD_BATTERY) && !IsPowered)
        {
            IsPowered = true;
            SceneManager.inventory.Spend(ItemName.SHIELD_BATTERY, true);
            return ActivationResult.PartialSuccess;
        }
        else if (IsPowered && !IsActivated && LevelManager.ContainsFact(Fact.QuestTurnOnShield))
        {
            StartCoroutine(ActivateShieldRoutine());
            return ActivationResult.Successful;
        }
        return ActivationResult.Failed;
    }

    public override ActivationResult Predict()
    {
        if (SceneManager.inventory.Contains(ItemName.SHIELD_BATTERY) && !IsPowered){
            return ActivationResult.PartialSuccess;
        }
        else if (IsPowered && !IsActivated && LevelManager.ContainsFact(Fact.QuestTurnOnShield))
        {
            return ActivationResult.Successful;
        }
        return ActivationResult.Failed;
    }

    [System.Serializable]
    class State : ScriptState
    {
        public bool isPowered;
        public bool isActivated;
    }

    public override ScriptState SaveToState()
    {
        return new State
        {
            isPowered = IsPowered,
            isActivated = IsActivated
        };
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);

        State state = scriptState as State;
        if (state != null)
        {
            // The fields are written directly instead of through the properties, so loading fires
            // no animator trigger and no level fact; only the battery's visibility is restored.
            _isPowered = state.isPowered;
            battery.SetActive(_isPowered);

            _isActivated = state.isActivated;
        }
    }

    IEnumerator ActivateShieldRoutine()
    {
        IsActivated = true;

        SceneManager.vikingControl.LockControlsBy(this);
        cameraOffer.valueSetter.Active = true;

        yield return new WaitForSeconds(4f);

        SceneManager.vikingControl.UnlockControls(this);
        cameraOffer.valueSetter.Active = false;
    }
}
