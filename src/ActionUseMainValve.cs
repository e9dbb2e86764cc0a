/// <summary>
/// Turns the main valve in whichever engine puzzle variants are assigned. Offered while either
/// assigned variant has its main valve placed and the engine-started fact is unset; with neither
/// assigned it is never offered.
/// </summary>
public class ActionUseMainValve : ActivatableAction {
	public EnginePuzzleVar1 puzzleVar1;
	public EnginePuzzleVar2 puzzleVar2;

	protected override void ExecuteAction () {
		base.ExecuteAction();
		if (puzzleVar1 != null) {
			puzzleVar1.ActivateMainValve();
		}
		if (puzzleVar2 != null) {
			puzzleVar2.ActivateMainValve();
		}
	}

	public override bool IsActionEnabledForInteraction () {
		if (puzzleVar1 != null && puzzleVar1.IsMainValvePlaced && !LevelManager.ContainsFact(Fact.EngineStarted)) {
			return true;
		}
		if (puzzleVar2 != null && puzzleVar2.IsMainValvePlaced && !LevelManager.ContainsFact(Fact.EngineStarted)) {
			return true;
		}
		return false;
	}
}
