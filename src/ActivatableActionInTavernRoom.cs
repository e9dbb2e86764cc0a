/// <summary>
/// Activates the linked object, offered only while the game data reports the given level as
/// available.
/// </summary>
public class ActivatableActionInTavernRoom : ActivatableAction {
	public Level level;
	public ActivatableObject objectToActivate;

	protected override void ExecuteAction () {
		base.ExecuteAction();
		objectToActivate.Activate();
	}

	public override bool IsActionEnabledForInteraction () {
		return GameDataManager.Available(level);
	}
}
