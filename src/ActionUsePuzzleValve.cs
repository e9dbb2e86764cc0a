/// <summary>
/// Turns one puzzle valve in the assigned engine puzzle variants, offered only while the puzzle is
/// focused and a pipe is placed.
/// </summary>
public class ActionUsePuzzleValve : ActivatableAction {
	public PuzzleValve valve;
	public EnginePuzzleVar1 puzzleVar1;
	public EnginePuzzleVar2 puzzleVar2;
	public PuzzleActivatableActionsHandler puzzleMainActionHandler;

	protected override void ExecuteAction () {
		base.ExecuteAction();
		if (puzzleVar1 != null) {
			puzzleVar1.ActivateValve(valve);
		}
		if (puzzleVar2 != null) {
			puzzleVar2.ActivateValve(valve);
		}
	}

	public override bool IsActionEnabledForInteraction () {
		if (puzzleMainActionHandler.IsPuzzleFocused()) {
			if (puzzleVar1 != null) {
				// Variant one takes valves in rising index order: with last index 2, valve 3 is
				// offered but valve 1 is not.
				if (puzzleVar1.IsPipePlaced && puzzleVar1.LastActivatedValveIndex < valve.index) {
					return true;
				}
			}
			if (puzzleVar2 != null) {
				if (puzzleVar2.IsPipePlaced) {
					return true;
				}
			}
		}
		return false;
	}
}
