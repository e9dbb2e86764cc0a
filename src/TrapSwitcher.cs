/*
 * A one-shot switch. While unused, activation locks controls and plays the switcher activity. Its
 * callback calls Switch, and its finish action unlocks controls. Switch runs the base switch and
 * starts a routine that marks the switch used and invokes onActivate after delay seconds.
 * isActivated is saved, restored, and makes Ready return false.
 */
using System.Collections;
using UnityEngine;

public class TrapSwitcher : Switcher
{
    #region Serializable

    [SerializeField]
    private SpriteRenderer spriteRenderer;
    
    public UnityEngine.Events.UnityEvent onActivate;
    public float delay;

    #endregion

    private bool isActivated;
    
    protected override void LoadFromState(ScriptState scriptState)
    {
        // The base class loads its part of the state first; this class then reads isActivated from
        // the same object.
        base.LoadFromState(scriptState);
        State state = scriptState as State;
        
        if (state != null)
        {
            isActivated = state.isActivated;
        }
        
    }

    public override ScriptState SaveToState()
    {
        return new State
        {
            isActivated = isActivated
        };
    }

    protected override ActivationResult ActivateInternal()
    {
        if (!isActivated)
        {
            SceneManager.vikingControl.LockControlsBy(this);

            StartCoroutine(
                ShowActivity(
                    null,
                    null,
                    ItemName.SWITCHER,
                    () => Switch(),
                    finishAction: () => SceneManager.vikingControl.UnlockControls(this)
                    ));

            return ActivationResult.Successful;
        }

        return ActivationResult.Failed;
    }

    protected override void Switch()
    {
        base.Switch();
        StartCoroutine(ActivationRoutine());
    }

    private IEnumerator ActivationRoutine()
    {
        // isActivated is set before the wait, so during the delay the switch already counts as
        // used and not Ready, and a save made then records it as activated before onActivate has
        // fired.
        isActivated = true;
        yield return new WaitForSeconds(delay);
        onActivate.Invoke();
    }

    public override bool Ready()
    {
        return !isActivated;
    }

    [System.Serializable]
    private class State : ScriptState
    {
        public bool isActivated;
    }
}
