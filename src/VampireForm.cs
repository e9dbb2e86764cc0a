/*
 * Hidden vampire that appears when the BatLanded fact is set. It locks the viking's controls,
 * plays smoke, wakes, and a second later checks the inventory. With the ice sword it dies, leading
 * to the ending video and level finish. Otherwise it attacks, and AfterAttackEvents kills the
 * viking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VampireForm : ActivatableNPC
{
	public Animator animator;
	public ParticleSystem smokeCloud;

	[SerializeField]
	private List<GameObject> bodyParts;
	private const string ATTACK_ANIMATOR_TRIGGER = "Attack";
	private const string WAKE_ANIMATOR_TRIGGER = "Wake";
	private const string DIE_ANIMATOR_TRIGGER = "Die";
	private const string HIDE_ANIMATOR_STATE = "Hide";

	private const string KILL_VAMP_DIALOG = "killVampire";
	private const float KILL_DIALOG_DELAY = 2;

    private void OnEnable()
	{
		Singleton<LevelManager>.Instance.OnFactDone += RespondToFact;
	}

	private void OnDisable()
	{
		if ( Singleton<LevelManager>.Instance != null )
		{
			Singleton<LevelManager>.Instance.OnFactDone -= RespondToFact;
		}
	}

	private void RespondToFact( Fact fact )
	{
		if ( fact == Fact.BatLanded )
		{
			Appear();
		}
	}

	public override void Start()
	{
		base.Start();

		// Starting in the Hide state keeps the vampire unseen until Appear.
		animator.Play( HIDE_ANIMATOR_STATE );
	}

	public void Attack()
	{
		animator.SetTrigger( ATTACK_ANIMATOR_TRIGGER );
	}

	public void AfterAttackEvents()
	{
		SceneManager.vikingDeath.Die( StoryEventName.VampireBite );
	}

	private void Die()
	{
		animator.SetTrigger( DIE_ANIMATOR_TRIGGER );
		SceneManager.vikingControl.BattleStance( false );
		SceneManager.Dialogs.script.once( KILL_VAMP_DIALOG, null, () =>
		{
			// After the kill dialog, the ending video plays, and its callback finishes the level
			// with the VampireSlayer ending.
			FindObjectOfType<VideoPlayer>().PlayVideo( "Movies/EndingLevel_6", true, true, () => Singleton<LevelManager>.Instance.FinishLevelWithEnding( StoryEventName.VampireSlayer, true ), true );
		} );
	}

	public void Appear()
	{
		SceneManager.vikingControl.LockControlsBy( this );
		LevelManager.SetFact( Fact.VampireWaked );
		StartCoroutine( AppearRoutine() );
	}

	private IEnumerator AppearRoutine()
	{
		smokeCloud.Play( true );
		// Total delay before the verdict is 0.5 s after the smoke plus 1 s in ChooseVampireEnding.
		yield return new WaitForSeconds( 0.5f );
		animator.SetTrigger( WAKE_ANIMATOR_TRIGGER );
		LevelManager.SetFact( Fact.OpponentFounded );

		yield return StartCoroutine( ChooseVampireEnding() );
	}

	IEnumerator ChooseVampireEnding()
	{
		yield return new WaitForSeconds( 1 );

		if ( SceneManager.inventory.Contains( ItemName.ICE_SWORD ) )
		{
			StartCoroutine( ShowActivity( null, null, ItemName.ICE_SWORD ) );
			Die();
		}
		else
		{
			Attack();
		}

		yield return null;
	}
}
