/*
 * Base controller that holds a character's input intents and a set of lockers; controls count as
 * locked while any locker is registered. Locking and checkpoint loads both reset the pending jump
 * and move command, and a checkpoint load also drops every locker.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterController : DieWithGloryScript {

    public bool wantRun;
    public bool wantJump;
    protected Vector2? wantMoveToPosition;

    public MoveCommand moveCommand;
    public float lastCommandTime = float.NegativeInfinity;

    public List<MonoBehaviour> lockers = new List<MonoBehaviour>();

    public bool IsLocked {
		get {
			return lockers.Count > 0;
		}
	}

    
	public override void Awake () {
        base.Awake();
        LevelManager.Instance.OnCheckPointLoaded += OnCheckPointLoaded;
	}

    private void OnCheckPointLoaded() {
        ResetControls();
        lockers.Clear();
    }

	public override void Start () {
		base.Start();
	}

	/// <summary>
	/// Null and duplicate lockers are ignored, yet controls are reset on every call.
	/// </summary>
	public virtual void LockControlsBy(MonoBehaviour locker) {
        if (!lockers.Contains(locker) && locker != null)
        {
            lockers.Add(locker);
        }
        ResetControls();
    }

	public virtual void UnlockControls(MonoBehaviour locker) {
        lockers.Remove(locker);
    }

    public void ResetControls() {
        wantJump = false;
        moveCommand = null;
        lastCommandTime = float.NegativeInfinity;
    }
}
