/*
 * Shows or hides a button's CanvasGroup whenever a handler asks, depending on whether every child
 * Condition found at Start is satisfied. Hiding sets alpha to zero and turns off raycast blocking,
 * so the invisible button cannot be clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ActivatableActionUIButton : MonoBehaviour, IVisibleByHandler {

	public CanvasGroup actionCanvas;
	public List<Condition> visibilityConditions;

	void Start () {
		actionCanvas = GetComponent<CanvasGroup> ();
        // Only conditions on objects active at Start are kept. An empty list makes All return
        // true, so the button then always shows.
        visibilityConditions = this.GetComponentsInMyChildren<Condition>().Where(c => c.gameObject.activeInHierarchy).ToList();
    }

	public void TryToShow()
    {  
        if (IsButtonVisible()) {
			actionCanvas.alpha = 1;
			actionCanvas.blocksRaycasts = true;
		} else {
			TryToHide ();
		}
    }

	public void TryToHide()
    {
		actionCanvas.alpha = 0;
		actionCanvas.blocksRaycasts = false;
	}

	public void ResetVisibilityState () {

	}

	bool IsButtonVisible () {
        return visibilityConditions.All(vc => vc.Satisfied());
    }
}
