/// <summary>
/// On activation, starts the "sorcerersTent" dialog and reports success.
/// </summary>
public class MagicHouseDialog : ActivatableObject
{
	protected override ActivationResult ActivateInternal()
	{
		SceneManager.Dialogs.script.many( "sorcerersTent" );

		return ActivationResult.Successful;
	}
}
