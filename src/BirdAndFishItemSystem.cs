/*
 * Runs a floor-board puzzle where repeated activations scare a crow away so that a fish, a mask
 * and a feather become available. Each successful activation goes through OnBoardClick, which
 * counts clicks and, inside a ShowActivity callback, either shakes the crow and the board or, on
 * the third click, enables the items and starts the flight coroutine. The flight coroutine moves
 * the crow and drops the feather partway through. Only birdIsAway is saved, and LoadFromState
 * rebuilds either the finished scene or the starting one from it.
 */
using System.Collections;
using UnityEngine;

public class BirdAndFishItemSystem : ActivatableObject
{
	[SerializeField] private Collider2D collider;
	[SerializeField] private CrowLevel4 crow;
	[SerializeField] private Animator boardAnimator;
	[SerializeField] private ItemInitScript mask;
	[SerializeField] private Feather feather;	
	[SerializeField] private FishLevel4 fishVar1;
	[SerializeField] private FishLevel4 fishVar2;
	[SerializeField] private AudioSource audioSource;
	[SerializeField] private AudioClip[] shakeSounds;
	[SerializeField] private AudioClip woodCrackSound;

	/// <summary>
	/// Counts board activations since the last reset and reaches CLICKS_TO_BIRD_FLY_AWAY on the
	/// third click.
	/// </summary>
	private int currentClicks = 0;
	private bool birdIsAway;
	/// <summary>
	/// Set only from outside through SetAvailable; until it is true, both ActivateInternal and
	/// Predict report Failed.
	/// </summary>
	private bool isAvailable;

	private const int CLICKS_TO_BIRD_FLY_AWAY = 3;
	private const string BOARD_SHAKE_ANIMATOR_TRIGGER = "Shake";
	private const float DROP_DEATHER_PROGRESS_THRESH = 0.2f;

	private Vector3 birdStartLocalPosition;
	private Vector3 birdStartLocalRotation;
	public Vector3 birdAwayPosition;

	[System.Serializable]
	public class BirdAndFishSystemState : ScriptState {
		public bool birdIsAway;
	}

	/// <summary>
	/// Uses fishVar1 when it is assigned and fishVar2 otherwise; Unity's null check also treats a
	/// destroyed object as null.
	/// </summary>
	private FishLevel4 FishItem {
		get {
			return fishVar1 == null ? fishVar2 : fishVar1;
		}
	}
	
	public override void Start ()
	{
		base.Start ();		
		// Captured here so the flight lerp can start from the crow's placed pose and ResetState
		// can return the crow to it.
		birdStartLocalPosition = crow.transform.localPosition;
		birdStartLocalRotation = crow.transform.localEulerAngles;
	}

	protected override ActivationResult ActivateInternal ()
	{
		if (!crow.IsInScareState () && isAvailable) {
			OnBoardClick ();
			return ActivationResult.Successful;
		}

		return ActivationResult.Failed;
	}

	public override ActivationResult Predict ()
	{
		// Unlike ActivateInternal, this also reports Failed once the bird has left.
		if (!crow.IsInScareState () && isAvailable && !birdIsAway) {
			return ActivationResult.Successful;
		}
		return ActivationResult.Failed;
	}

	public void SetAvailable(bool available) {
		isAvailable = available;
	}

	[ContextMenu ("Shake board")]
	private void OnBoardClick ()
	{
		currentClicks++;

		if (shakeSounds.Length > 0 && shakeSounds != null) {
			StartCoroutine (ShakeSoundRoutine ());
		}

		StartCoroutine (
			ShowActivity (() => {
				// Example: clicks one and two shake the crow and the board, and the third plays
				// the crack sound and starts the flight.
				if (currentClicks >= CLICKS_TO_BIRD_FLY_AWAY) {
					audioSource.PlayOneShot(woodCrackSound);
					birdIsAway = true;
					ActivateItems ();
					StartCoroutine (SendBirdAwayRoutine ());
				} else {
					crow.Shake ();
					boardAnimator.SetTrigger (BOARD_SHAKE_ANIMATOR_TRIGGER);
				}
			}, null, ItemName.FLOOR_BOARD)
		);
	}

	private IEnumerator ShakeSoundRoutine() {
		yield return new WaitForSeconds (0.5f);
		audioSource.PlayOneShot (shakeSounds [Random.Range (0, shakeSounds.Length)]);
	}

	private IEnumerator SendBirdAwayRoutine ()
	{
		float progress = 0.0f;
		// Reuses the click constant as a time, so the flight lasts about 3 seconds because
		// progress grows by deltaTime/3 each frame.
		float duration = CLICKS_TO_BIRD_FLY_AWAY;
		crow.transform.localEulerAngles = Vector3.zero;
		crow.FlyAway ();
		while (progress <= 1.0f) {
			crow.transform.localPosition = Vector3.Lerp (
				birdStartLocalPosition,
				birdAwayPosition,
				progress
			);

			// Progress passes 0.2 after roughly 0.6 seconds, and the IsVisible check makes the
			// feather appear at the crow only once.
			if (progress > DROP_DEATHER_PROGRESS_THRESH && feather != null && !feather.IsVisible) {									
				feather.transform.position = crow.transform.position;
				DropFeather ();
			}
						
			yield return new WaitForEndOfFrame ();
			progress += Time.deltaTime / duration;
		}
		crow.gameObject.SetActive (false);
	}

	private void DropFeather ()
	{
		feather.Show ();
	}

	private void ActivateItems ()
	{
		boardAnimator.gameObject.SetActive (false);
		collider.enabled = false;
		if (FishItem != null) {
			FishItem.enabled = true;
		}
		if (mask.OnField ()) {
			mask.Show ();
		}
	}



	private void ResetState() {
		boardAnimator.gameObject.SetActive (true);
		collider.enabled = true;
		if (FishItem != null) {
			FishItem.enabled = false;
			FishItem.gameObject.SetActive (true);
		}
		mask.gameObject.SetActive (false);
		feather.Hide ();
		crow.transform.localPosition = birdStartLocalPosition;
		crow.gameObject.SetActive (true);
		crow.PlayIdle ();
		currentClicks = 0;
		crow.transform.localEulerAngles = birdStartLocalRotation;
	}

	protected override void LoadFromState (ScriptState scriptState)
	{
		var state = scriptState as BirdAndFishSystemState;
		birdIsAway = state.birdIsAway;
		if (birdIsAway) {
			ActivateItems ();
			// The feather is shown wherever it already lies, because this path sets no position
			// for it.
			DropFeather ();
			crow.gameObject.SetActive (false);
		} else {
			ResetState ();
		}
	}

	public override ScriptState SaveToState ()
	{
		return new BirdAndFishSystemState {
			birdIsAway = this.birdIsAway
		};
	}
}
