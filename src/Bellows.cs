/// <summary>
/// Activating the bellows runs their dialog and always reports success.
/// </summary>
public class Bellows : ActivatableObject
{
	protected override ActivationResult ActivateInternal()
	{
		SceneManager.Dialogs.script.many("bellows", null, null, null);
		return ActivationResult.Successful;
	}
}
