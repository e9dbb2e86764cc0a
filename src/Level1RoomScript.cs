/*
 * Private methods invoked by name, as Unity animation events are, each forwarding to one sound
 * call on the Inspector-set drinking or fighting company.
 */
using UnityEngine;

public class Level1RoomScript : MonoBehaviour
{
	public DrinkingCompanySound drinkingCompanySound;

	public FightingCompanySound fightingCompanySound;

	private void VikingsCheersAnimationEvent()
	{
		drinkingCompanySound.PlayVikingsCheersSound();
	}

	private void JudyScreamAnimationEvent()
	{
		drinkingCompanySound.PlayJudyScreamSound();
	}

	private void PunchAnimationEvent()
	{
		fightingCompanySound.PlayPunchSound();
	}

	private void WooshAnimationEvent()
	{
		fightingCompanySound.PlayWooshSound();
	}

	private void OuchAnimationEvent()
	{
		fightingCompanySound.PlayOuchSound();
	}
}
