/*
 * A Zoye variant that starts walking and running as soon as Start runs. When the Jabberwocky
 * sleeps, she idles and the walker stops. Battle prep sends her along the path to the cannon, and
 * the third ship attack resumes walking. The warlock attack or Mel's rescue fires Kill. Activation
 * and saving follow the other variants.
 */
using System;
using UnityEngine;

public class ZoyeVar2 : ZoyeLevel5
{
	public override void Start()
	{
		base.Start();
		this.walker.StartWalk(false);
		this.Run();
	}

	public override ScriptState SaveToState()
	{
		return new ZoyeVar2.State
		{
			isWound = this.isWound,
			isBusy = this.isBusy
		};
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		// A state of any other type is ignored, keeping the current flags.
		ZoyeVar2.State state = scriptState as ZoyeVar2.State;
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
		case Fact.JabberwockySleep:
			this.Idle();
			// Idle also clears the Repair bool, so activation is possible while she stands still.
			this.walker.StopWalk();
			break;
		case Fact.PrepareBattleDialog:
			// Swaps the walker's start to the cannon path.
			this.RunToCannon();
			break;
		case Fact.ThirdShipAttack:
			// Restarts from the walker's current start, which is the cannon path if battle prep
			// ran first.
			this.walker.StartWalk(false);
			this.Run();
			break;
		case Fact.WarlockAttacked:
			this.Kill();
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
		// Busy blocks activation; otherwise the base Repair check decides.
		if (!this.isBusy)
		{
			return base.Predict();
		}
		return ActivationResult.Failed;
	}

	public void RunToCannon()
	{
		this.Run();
		// Setting the start waypoint before StartWalk makes the walk begin on the cannon path.
		this.walker.startWayPont = this.wayToCannon;
		this.walker.StartWalk(false);
	}

	public WayPoint wayToCannon;

	[Serializable]
	private class State : ScriptState
	{
		public bool isBusy;

		public bool isWound;
	}
}
