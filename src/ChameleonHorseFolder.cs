/*
 * Receives animation calls from the horse's path object. Crash records HorseCrashed when the trap
 * is complete and then passes on to the horse. The front-arc events set and clear
 * ChameleonHorseOnFrontArc.
 */
using UnityEngine;

public class ChameleonHorseFolder : MonoBehaviour
{
	private ChameleonHorse horse;
	private Trap trap;
	public StoryEventName deathName;

	// Use this for initialization
	void Start()
	{
		horse = GetComponentInChildren<ChameleonHorse>();
		trap = FindObjectOfType<Trap>();
	}

	// Runs by animation
	public void Crash()
	{
		// The same rope-and-potion test the horse uses to decide whether it actually crashes.
		if (trap.state.withRope && trap.state.withSlipperinessPotion)
			LevelManager.SetFact(Fact.HorseCrashed);
		horse.Crash();
	}

	private void StartFrontArcAnimationEvent()
	{
		LevelManager.SetFact(Fact.ChameleonHorseOnFrontArc);
	}

	private void EndFrontArcAnimationEvent()
	{
		LevelManager.SetFact(Fact.ChameleonHorseOnFrontArc, false);
	}
}
