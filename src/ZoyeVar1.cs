/*
 * A Zoye variant driven by facts. The vampire attack wounds her, and battle prep or the third ship
 * attack makes her run. When the captain is sent to sleep, she moves to the walker's start and
 * walks; Mel's rescue fires Kill. Activation opens the broken-cannon dialog, raises the gears fact
 * and adds the fix quest once battle prep is known; otherwise it opens the start dialog.
 */
using System;
using UnityEngine;

public class ZoyeVar1 : ZoyeLevel5
{
	public override ScriptState SaveToState()
	{
		// A fresh snapshot on each save, so later flag changes don't alter it.
		return new ZoyeVar1.State
		{
			isWound = this.isWound,
			isBusy = this.isBusy
		};
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		ZoyeVar1.State state = scriptState as ZoyeVar1.State;
		// A missing or differently typed state leaves the current flags untouched.
		if (state != null)
		{
			this.isBusy = state.isBusy;
			this.isWound = state.isWound;
		}
	}

	protected override void RespondToFact(Fact fact)
	{
		switch (fact)
		{
		case Fact.VampireAttack:
			this.Wound();
			break;
		case Fact.PrepareBattleDialog:
		case Fact.ThirdShipAttack:
			this.Run();
			break;
		case Fact.CaptainSendToSleep:
			// Jumps to the start waypoint before walking, the same as RunToShip.
			base.transform.position = this.walker.startWayPont.transform.position;
			this.Run();
			this.walker.StartWalk(false);
			break;
		case Fact.MelSaved:
			this.Kill();
			break;
		}
	}

	protected override ActivationResult ActivateInternal()
	{
		if (LevelManager.ContainsFact(Fact.PrepareBattleDialog))
		{
			SceneManager.Dialogs.script.many(ZoyeLevel5.BROKEN_CANNON_DIALOG, null, null, null);
			LevelManager.SetFact(Fact.QuestGears, true, false, null);
			QuestManager.AddQuest(QuestName.FixCannon);
		}
		else
		{
			SceneManager.Dialogs.script.many("zoyeStart", null, null, null);
		}
		return ActivationResult.Successful;
	}

	public override ActivationResult Predict()
	{
		// Being busy blocks activation outright; otherwise the base Repair check decides.
		if (!this.isBusy)
		{
			return base.Predict();
		}
		return ActivationResult.Failed;
	}

	[ContextMenu("RunToShip")]
	public void RunToShip()
	{
		base.transform.position = this.walker.startWayPont.transform.position;
		this.Run();
		this.walker.StartWalk(false);
	}

	[Serializable]
	private class State : ScriptState
	{
		public bool isBusy;

		public bool isWound;
	}
}
