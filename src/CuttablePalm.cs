/*
 * Lets the player fell a palm with an axe, dropping its leaves and turning the trunk into a
 * floating physics body. Activation needs AXE in the inventory and runs Cut inside ShowActivity.
 * The cut coroutine releases the leaves and trunk at once, waits for the trunk to land, and then
 * sets up floating. Loading a cut palm jumps straight to the floating end state.
 */
using UnityEngine;
using System.Collections;


public class CuttablePalm : ActivatableObject
{

	public PalmLeafs leafsItem;
	[SerializeField] private GameObject cutPart;
	[SerializeField] private Collider2D stubCollider;
	[SerializeField] private Collider2D trunkCollider;
	[SerializeField] private Rigidbody2D trunkRigidbody;
	[SerializeField] private FloatForce2D trunkFloatForce;
	[SerializeField] private Collider2D activationCollider;
	[SerializeField] private Cloth leafs;
	[SerializeField] private AudioSource audioSource;
	[SerializeField] private AudioClip trunkCrackSound;
	[SerializeField] private AudioClip trunkSplashSound;

	private const int FLOATABLE_LAYER = 10;

	[System.Serializable]
	public class PalmState : ScriptState
	{
		public bool cutted;
	}

	public bool IsCutted {
		get;
		private set;
	}

	protected override ActivationResult ActivateInternal ()
	{
		if (SceneManager.inventory.Contains (ItemName.AXE)) {
			StartCoroutine (
				ShowActivity (Cut)
			);
			return ActivationResult.Successful;
		}

		return ActivationResult.Failed;
	}

	public void Cut ()
	{
		StartCoroutine (CutRoutine ());
	}

	private IEnumerator CutRoutine ()
	{
		audioSource.PlayOneShot (trunkCrackSound);
		// Disabled first so the palm cannot be activated again while it falls.
		activationCollider.enabled = false;
		leafsItem.Drop ();
		trunkRigidbody.isKinematic = false;
		cutPart.SetActive (false);
		// IsCutted turns true only after this 2.3 second wait, so a state saved during the fall
		// stores false.
		yield return new WaitForSeconds (2.3f);
		audioSource.PlayOneShot (trunkSplashSound);
		IsCutted = true;
		MakeTrunkFloatable ();
	}

	private void MakeTrunkFloatable ()
	{
		LevelManager.SetFact (Fact.PalmCutted, true, false);
		// Freezing X leaves only vertical motion, and high drag with low gravity keeps the
		// floating trunk's motion damped.
		trunkRigidbody.constraints = RigidbodyConstraints2D.FreezePositionX;
		trunkRigidbody.drag = 50;
		trunkRigidbody.gravityScale = 0.3f;
		trunkRigidbody.angularDrag = 50;
		trunkFloatForce.enabled = true;
		trunkCollider.enabled = true;
		trunkCollider.gameObject.layer = FLOATABLE_LAYER;
	}

	protected override void LoadFromState (ScriptState scriptState)
	{
		var state = scriptState as PalmState;
		IsCutted = state.cutted;
		if (IsCutted) {
			// Skips the sounds and the wait, and puts the leaves item in its fallen pose through
			// MakeFell instead of Drop.
			leafs.enabled = false;
			cutPart.SetActive (false);
			MakeTrunkFloatable ();
			activationCollider.enabled = false;
			trunkRigidbody.isKinematic = false;
			leafsItem.MakeFell ();
		}
	}


	public override ScriptState SaveToState ()
	{
		return new PalmState {
			cutted = IsCutted
		};
	}
}
