/*
 * Revival point that puts the viking under root at the origin of its local x and y. It waits
 * REVIVE_DELAY seconds, then fires the Revive animator trigger. When the animator's
 * RevivalDoneAnimatorState exits, OnReviveDone unfreezes the viking through the base class and
 * detaches him from root.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Animator))]
public class RevivalAbyssPoint : RevivalPoint {
    public Transform root;

    Animator animator;

    const string REVIVAL_ANIMATOR_TRIGGER = "Revive";
    const float REVIVE_DELAY = 1f;

    void Awake() {
        animator = GetComponent<Animator>();

        // The subscription made in Awake is how the end of the revival animation reaches
        // OnReviveDone; nothing else in this class calls it.
        var revivalAnimatorBehaviour = animator.GetBehaviour<RevivalDoneAnimatorState>();
        revivalAnimatorBehaviour.RevivalAnimationPlayed += OnReviveDone;
    }

    public override void Revive() {
        base.Revive();
        
        SceneManager.vikingControl.vikingRevival.transform.SetParent(root);
        SceneManager.vikingControl.vikingRevival.transform.localPosition = 
            SceneManager.vikingControl.vikingRevival.transform.localPosition.SetZeroXY();

		// base.Revive has already frozen the viking, so he stays still through the delay and the
		// animation.
		StartCoroutine(ReviveDelayRoutine());
    }

	IEnumerator ReviveDelayRoutine() {
		yield return new WaitForSeconds(REVIVE_DELAY);

		animator.SetTrigger(REVIVAL_ANIMATOR_TRIGGER);
	}

    override public void OnReviveDone() {
        base.OnReviveDone();

        SceneManager.vikingControl.vikingRevival.transform.SetParent(null);
    }
}
