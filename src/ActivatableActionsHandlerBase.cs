/*
 * Drives every IVisibleByHandler found under this object from Update. Each frame all actions are
 * shown or hidden together from IsVisible, and they are reset whenever Focused is false.
 * Subclasses narrow both checks by overriding them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ActivatableActionsHandlerBase : DieWithGloryScript {

	List<IVisibleByHandler> actions;
	public List<FactCondition> visibilityConditions = new List<FactCondition>();

	public override void Start()
	{
		base.Start ();

        // Collected once in Start, so actions added to children later are not driven.
        actions = GetComponentsInChildren<IVisibleByHandler>().ToList();
	}

	public void RestoreButtonsToUnusedState () {
		actions.ForEach (x => x.ResetVisibilityState());
	}

	protected virtual void Update () {

		if (IsVisible()) {
			actions.ForEach (x => x.TryToShow());
		} else {
			actions.ForEach(x => x.TryToHide());
		}

		// The base Focused always returns false, so a plain base handler resets its actions every
		// frame.
		if (!Focused()) {
			RestoreButtonsToUnusedState ();
		}
	}

	protected virtual bool IsVisible() {
		try{
			// An empty visibilityConditions list passes All, so the first three checks alone
			// decide.
			return SceneManager.vikingDeath.alive && !TimeManager.partialPause.On && !SceneManager.vikingControl.IsLocked && visibilityConditions.All(c => c.satisfied());
		}catch(System.Exception ex){
			Debug.LogException(ex);
			Debug.LogFormat(transform.Path());
		}
		return false;
		
	}

	protected virtual bool Focused()
	{
		return false;
	}
}
