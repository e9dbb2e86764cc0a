/*
 * Moves the viking between two linked gates. Activating a gate or walking into its trigger locks
 * the controls with this gate as owner, walks the viking to pointBeforePortal, plays the teleport
 * entry, raises onTeleported, then calls WalkFromPortal on destination. The destination places the
 * viking at its own pointBeforePortal and unlocks the controls after 1.5 seconds, using the source
 * gate as the key.
 */
using UnityEngine;
using System.Collections;
using Prime;

public class PortalGate : ActivatableObject
{
	#region State class
	[System.Serializable]
	public class State: ScriptState
	{
	}
	#endregion

	public StayPoint pointBeforePortal;
	public StayPoint pointInPortal;
	public PortalGate destination;

	[SerializeField]
	private Animator portalAnimator;

    public event System.Action onTeleported;

	private State state = new State();

	private const string OPEN_PORTAL_TRIGGER = "Open";
	private const string CLOSE_PORTAL_TRIGGER = "Close";

	public override ScriptState SaveToState()
	{
		return state;
	}
	
	protected override void LoadFromState(ScriptState scriptState)
	{
		state = scriptState as State;
	}

	public void OpenPortal()
	{
		portalAnimator.SetTrigger(OPEN_PORTAL_TRIGGER);
	}

	public void ClosePortal()
	{
		portalAnimator.SetTrigger(CLOSE_PORTAL_TRIGGER);
	}

	protected override ActivationResult ActivateInternal()
	{
		WalkToPortal();

		return ActivationResult.Successful;
	}

	private void WalkToPortal()
	{
		SceneManager.vikingControl.LockControlsBy(this);

		pointBeforePortal.WalkByAI(
			delegate
			{
				SceneManager.vikingControl.EnterTeleport().Then(delegate
				{
				    if (onTeleported != null)
				        onTeleported();

					destination.WalkFromPortal(this);
				});
			}, false
		);
	}

	private void WalkFromPortal(PortalGate inPortal)
	{
		pointBeforePortal.Teleport();

		// The unlock key must be the source gate, because that is the object that was passed to
		// LockControlsBy.
		StartCoroutine(UnlockAfterTime(inPortal));

		// Once GiveBatteryToPast is set, the arrival gate closes 0.5 seconds later, sets
		// TimeTravelFinished after one more second and then deactivates itself.
		if(LevelManager.ContainsFact(Fact.GiveBatteryToPast))
			StartCoroutine(DisappearAfterTime());
	}
	
	private IEnumerator UnlockAfterTime(PortalGate inPortal)
	{
		yield return new WaitForSeconds(1.5f);
		SceneManager.vikingControl.UnlockControls(inPortal);
	}

	private IEnumerator DisappearAfterTime()
	{
		yield return new WaitForSeconds(0.5f);
		ClosePortal();
		yield return new WaitForSeconds(1f);
		LevelManager.SetFact(Fact.TimeTravelFinished, true);
		gameObject.SetActive(false);
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		// Controls stay locked for the whole trip and the 1.5 second delay, so arriving inside the
		// destination's trigger does not start a walk back.
		if(other.gameObject == SceneManager.viking && !SceneManager.vikingControl.IsLocked)
		{
			Debug.Log("WalkToPortal");
			WalkToPortal();
		}
	}
}
