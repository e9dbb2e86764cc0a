/// <summary>
/// Clears insideFact at once, walks the viking through two points, then clears GoingUp; offered
/// only while insideFact is set.
/// </summary>
public class ActivatableActionExitRoom : ActivatableAction {
	public StayPoint first;
	public StayPoint second;
	public Fact insideFact = Fact.InsideRoom;

	protected override void ExecuteAction () {
		base.ExecuteAction();
        LevelManager.SetFact(insideFact, false);
		first.WalkByAI(() => {
			second.WalkByAI(() => {
                LevelManager.SetFact(Fact.GoingUp, false);
			});
		});
	}

	public override bool IsActionEnabledForInteraction () {
        return LevelManager.ContainsFact(insideFact);
	}
}
