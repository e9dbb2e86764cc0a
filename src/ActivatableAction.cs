/*
 * Base for tappable in-world actions. A handler asks each action to show or hide, and a tap runs
 * the subclass's ExecuteAction only when IsActionEnabledForInteraction agrees. The base
 * ExecuteAction switches off collidersToDisable and writes factsOn, then factsOff, to the level,
 * so subclasses call it and add their own steps. Visibility toggles the icon, this object's own
 * colliders and the highlight together, and raises VisibilityStateChanged.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public abstract class ActivatableAction : MonoBehaviour, IVisibleByHandler {
	private enum VisibilityState : byte {
		NONE,
		SHOWED,
		HIDED
	}
	public event Action<bool> VisibilityStateChanged = (bool show) => {};
	public List<Collider2D> collidersToDisable;
	public List<Collider2D> collidersToEnable;
	public OutlineBase highlightObject;
	public List<Fact> factsOn;
	public List<Fact> factsOff;
	private SpriteRenderer icon;
	private Collider2D[] colliders;
	/// <summary>
	/// Starts as NONE so the very first Show or Hide always takes effect.
	/// </summary>
	private VisibilityState visibilityState = VisibilityState.NONE;

	public bool IsVisible {
		get {
			return visibilityState == VisibilityState.SHOWED;
		}
	}

	void Awake () {
		icon = GetComponent<SpriteRenderer>();
		colliders = GetComponents<Collider2D>();
	}

    public void MakeButtonUsed()
    {
        if (icon != null)
            icon.ChangeAlpha(0.5f);
    }

	public void ResetVisibilityState () {
		if (icon != null)
			icon.ChangeAlpha(1);
	}

	public void ActionTapped () {
		if (IsActionEnabledForInteraction()) {
			ExecuteAction();
			if (highlightObject != null) {
				highlightObject.Blink();
			}
		}
	}

	[ContextMenu("Execute")]
	public void Execute () {
		ExecuteAction();
	}

	protected virtual void ExecuteAction () {
		if (collidersToDisable != null) {
			collidersToDisable.ForEach(coll => {coll.enabled = false; });
		}
		factsOn.ForEach(fact => {LevelManager.SetFact(fact, true); });
		// factsOff runs after factsOn, so a fact listed in both ends up false.
		factsOff.ForEach(fact => {LevelManager.SetFact(fact, false); });
	}

	public abstract bool IsActionEnabledForInteraction ();

	public void TryToShow () {
		if (IsActionEnabledForInteraction()) {
			Show();
		} else {
			Hide();
		}
	}

	public void TryToHide () {
		Hide();
	}

	protected void Show () {
		if (visibilityState != VisibilityState.SHOWED) {
			if (icon != null) {
				icon.enabled = true;
			}
			colliders.ToList().ForEach(c => {c.enabled = true;});
			if (highlightObject != null) {
				highlightObject.ShowHighlighting(true);
			}
			visibilityState = VisibilityState.SHOWED;
			VisibilityStateChanged(true);
		}
	}

	protected void Hide () {
		if (visibilityState != VisibilityState.HIDED) {
			if (icon != null) {
				icon.enabled = false;
			}
			colliders.ToList().ForEach(c => {c.enabled = false;});
			// IsVisible is read before the state changes, so highlighting is turned off only when
			// the action was shown.
			if (highlightObject != null && IsVisible) {
				highlightObject.ShowHighlighting(false);
			}
			visibilityState = VisibilityState.HIDED;
			VisibilityStateChanged(false);
		}
	}
}
