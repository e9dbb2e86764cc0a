/*
 * Drives the time-machine scene. Opening the portal from the future locks the viking's controls
 * and sends a Sigurd clone walking out with camera focus, and closing it reverses all of this.
 * CollapseContinuum ends the level with the continuum-collapse ending three seconds of game time
 * later. On load the clone is always stopped and hidden.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TimeMachine : DieWithGloryScript {
	[Serializable]
	public class State : ScriptState
	{
		public bool switched = false;
	}

	[SerializeField] SigurdCloneController sigurdFromFuture;

    TimePortalFromFuture portalFromFuture;
	State state = new State();

	public override ScriptState SaveToState()
	{
		return state;
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		state = scriptState as State;

		sigurdFromFuture.StopWalk();
		sigurdFromFuture.gameObject.SetActive(false);
	}
	public override void Awake()
	{
		base.Awake();

        // The portal is looked up only here, so the open and close methods need Awake to have run
        // and a TimePortalFromFuture to exist in the scene.
        portalFromFuture = FindObjectOfType<TimePortalFromFuture>();
	}

    public void OpenPortalFromFuture()
    {
        SceneManager.vikingControl.LockControlsBy(this);
        portalFromFuture.OpenPortal();
        sigurdFromFuture.gameObject.SetActive(true);
        sigurdFromFuture.StartWalk();
        sigurdFromFuture.GetComponent<CameraOffer>().valueSetter.Active = true;
    }

    public void ClosePortalFromFuture()
    {
        SceneManager.vikingControl.UnlockControls(this);
        portalFromFuture.ClosePortal();
        sigurdFromFuture.gameObject.SetActive(false);
        sigurdFromFuture.GetComponent<CameraOffer>().valueSetter.Active = false;
        portalFromFuture.gameObject.SetActive(false);
    }

	public void CollapseContinuum()
	{
	    StartCoroutine(CollapseContinuumProcess());
	}

	IEnumerator CollapseContinuumProcess()
	{
        var startTime = TimeManager.GameTime();
	    float duration = 3f;

        // Polls game time every frame. With a start of 10, the level ends on the first frame after
        // time 13, with the viking marked dead first.
        while (true)
	    {
            var currentTime = TimeManager.GameTime();

	        if (currentTime > startTime + duration)
	        {
	            SceneManager.vikingDeath.alive = false;
                Singleton<LevelManager>.Instance.FinishLevelWithEnding(
                    StoryEventName.ContinuumCollapse, showStatusPanel: true);
	            yield break;
	        }
            float phase = (currentTime - startTime)/duration;
            
	        yield return null;
	    }
	}
}
