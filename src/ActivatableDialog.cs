/*
 * Activation runs the dialog under dialogKey through the scene dialog script and passes the
 * overridable AfterDialog hook as its after callback.
 */
using UnityEngine;

public class ActivatableDialog : ActivatableObject {
    public string dialogKey;

    protected override ActivationResult ActivateInternal () {
        SceneManager.Dialogs.script.many( dialogKey, null, null, AfterDialog );
        return ActivationResult.Successful;
    }

    protected virtual void AfterDialog () {
    }
}
