/*
 * Base for objects that can be activated directly, or remotely with an item. Each entry point
 * raises its before event with Predict's result, runs the overridable internal method, then raises
 * its after event with the actual result. Only the remote path returns that result. Without
 * overrides, activation and prediction give Failed and Ready is true.
 */
using System;

public abstract class Activatable : DieWithGloryScript {
    public string id;

    public event Action<ActivationResult> beforeActivate;
    public event Action<ActivationResult> beforeRemoteActivate;
    public event Action<ActivationResult> afterActivate;
    public event Action<ActivationResult> afterRemoteActivate;

    [UnityEngine.ContextMenu("Activate")]
    public void Activate() {
        if (beforeActivate != null) {
            beforeActivate(this.Predict());
        }
        ActivationResult result = ActivateInternal();

        if (afterActivate != null) {
            afterActivate(result);
        }
    }

    public ActivationResult RemoteActivate(Item item) {
        if (beforeRemoteActivate != null) {
            beforeRemoteActivate(this.Predict());
        }
        ActivationResult result = RemoteActivateInternal(item);

        if (afterRemoteActivate != null) {
            afterRemoteActivate(result);
        }

        return result;
    }

    protected virtual ActivationResult ActivateInternal() {
        return ActivationResult.Failed;
    }

    protected virtual ActivationResult RemoteActivateInternal(Item item) {
        return ActivationResult.Failed;
    }

    public override void Start() {
        base.Start();
        // Gives objects with a null or empty id the shared id "default".
        if (this.id == null || this.id == string.Empty) {
            id = "default";
        }
    }

    public virtual bool Ready() {
        return true;
    }

    public virtual ActivationResult Predict() {
        return ActivationResult.Failed;
    }
}
