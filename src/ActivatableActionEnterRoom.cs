/// <summary>
/// Walks the viking through two points into a room, setting GoingUp after the first and insideFact
/// after the second; until then the action stays offered.
/// </summary>
public class ActivatableActionEnterRoom : ActivatableAction {
	public StayPoint first;
	public StayPoint second;
    public Fact insideFact = Fact.InsideRoom;
    
	protected override void ExecuteAction () {
		base.ExecuteAction();
		first.WalkByAI(() => {
            LevelManager.SetFact(Fact.GoingUp, true);
			second.WalkByAI(() => {
                LevelManager.SetFact(insideFact, true);
			});
		});
	}

	public override bool IsActionEnabledForInteraction () {
        return !LevelManager.ContainsFact(insideFact);
	}
}
