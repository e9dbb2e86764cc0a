/*
 * Counts arrows put into a bonfire, shows a small, medium or big fire model to match, and lights
 * it on activation. AddArrow raises the count held in the saved State, and Update picks the
 * visible model each frame. ActivateInternal plays the lighting activity, says a dialog by
 * strength, starts Burn and hooks Extinguish to the model animator's BonfireExtinguish behaviour,
 * so the count returns to zero when the extinguish state ends.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class Bonfire : ActivatableObject
{
	public AudioSource    audioSource;
	public GameObject     smallBonfire;
	public GameObject     mediumBonfire;
	public GameObject     bigBonfire;
	public StayPoint      kindlePoint;

	public int   arrowsForWeakFire = 1;
	public int   arrowsForMiddleFire = 4;
	public int   arrowsForStrongFire = 8;
	public float burningTime = 5;
	
	private GameObject selectedBonfire;
	/// <summary>
	/// This flag is kept outside State, so it is not saved; it blocks relighting while the fire
	/// burns.
	/// </summary>
	private bool burning;
	
	public State state = new State();

	[System.Serializable]
	public class State : ScriptState
	{
		public int arrowsInBonfire;
	}

	protected override void LoadFromState( ScriptState scriptState )
	{
		state = scriptState as State;
	}

	public override ScriptState SaveToState()
	{
		return state;
	}

	private void Update()
	{
		UpdateBonfireState();
	}

	protected override ActivationResult ActivateInternal()
	{
		// Lighting needs at least one arrow and an unlit fire, matching Predict.
		if ( state.arrowsInBonfire > 0 && !burning )
		{
			SceneManager.vikingControl.LockControlsBy( this );
			SceneManager.inventory.HandleAnimationItems( true, ItemName.CANDLESTICK );
			StartCoroutine( ShowActivity( null, null, ItemName.CANDLESTICK, null, () => {

				// With the defaults, 1–3 arrows give the weak dialog and no checkpoint, 4–7 give
				// the average fire and 8 or more the strong fire. Each of the last two sets its
				// fact once its dialog ends.
				if ( state.arrowsInBonfire < arrowsForMiddleFire )
				{
					SceneManager.Dialogs.script.many( "fireStartedWeak" );
				}
				else
				{
					Singleton<LevelManager>.Instance.OnCheckPoint( "bonfire_kindled", false );

					if ( state.arrowsInBonfire >= arrowsForStrongFire )
					{
						SceneManager.Dialogs.script.many( "fireStartedStrong", null, null, () => LevelManager.SetFact( Fact.BonfireStrongFire ) );
					}
					else
					{
						SceneManager.Dialogs.script.many( "fireStartedAverage", null, null, () => LevelManager.SetFact( Fact.BonfireAverageFire ) );
					}
				}

				SceneManager.inventory.DeselectAnimationItems();
				selectedBonfire.GetComponent<Animator>().SetTrigger( "Kindle" );
				// Extinguish removes this handler itself, so lighting again does not stack
				// subscriptions.
				selectedBonfire.GetComponent<Animator>().GetBehaviour<BonfireExtinguish>().onStateExit += Extinguish;
				burning = true;
				StartCoroutine( Burn() );
				LevelManager.SetFact( Fact.BonfireBurning );
				SceneManager.vikingControl.UnlockControls( this );

			} ) );

			return ActivationResult.Successful;
		}

		return ActivationResult.Failed;
	}

	IEnumerator Burn()
	{
		// Only time outside the partial pause counts, so with burningTime 5 the fire lasts about 5
		// seconds of unpaused play.
		float currentTime = 0;

		while ( currentTime <= burningTime)
		{
			if ( !TimeManager.partialPause.On )
				currentTime += Time.deltaTime;

			yield return new WaitForEndOfFrame();
		}

		selectedBonfire.GetComponent<Animator>().SetTrigger( "Extinguish" );
	}

	public override ActivationResult Predict()
	{
		if ( state.arrowsInBonfire > 0 && !burning )
		{
			return ActivationResult.Successful;
		}

		return ActivationResult.Failed;
	}

	public void AddArrow()
	{
		state.arrowsInBonfire++;
		SceneManager.inventory.Spend( ItemName.ARROW, true );
	}

	private void UpdateBonfireState()
	{
		// Enumerable.Range(start, count) covers start to start+count-1. With the defaults,
		// Range(1,3) gives 1–3 arrows for the small model, Range(4,4) gives 4–7 for the medium
		// model, 8 or more shows the big model, and 0 hides them all and leaves selectedBonfire
		// null.
		if( Enumerable.Range( arrowsForWeakFire, arrowsForMiddleFire - arrowsForWeakFire ).Contains( state.arrowsInBonfire ) )
		{
			smallBonfire.SetActive( true );
			mediumBonfire.SetActive( false );
			bigBonfire.SetActive( false );

			selectedBonfire = smallBonfire;
		}
		else if( Enumerable.Range( arrowsForMiddleFire, arrowsForStrongFire - arrowsForMiddleFire ).Contains( state.arrowsInBonfire ) )
		{
			smallBonfire.SetActive( false );
			mediumBonfire.SetActive( true );
			bigBonfire.SetActive( false );

			selectedBonfire = mediumBonfire;
		}
		else if( state.arrowsInBonfire >= arrowsForStrongFire )
		{
			smallBonfire.SetActive( false );
			mediumBonfire.SetActive( false );
			bigBonfire.SetActive( true );

			selectedBonfire = bigBonfire;
		}
		else
		{
			smallBonfire.SetActive( false );
			mediumBonfire.SetActive( false );
			bigBonfire.SetActive( false );

			selectedBonfire = null;
		}
	}

	private void Extinguish()
	{
		selectedBonfire.GetComponent<Animator>().GetBehaviour<BonfireExtinguish>().onStateExit -= Extinguish;
		// A zero count hides every model on the next Update and makes Predict fail until more
		// arrows are added.
		state.arrowsInBonfire = 0;
		burning = false;
		LevelManager.SetFact( Fact.BonfireBurning, false );
	}
}
