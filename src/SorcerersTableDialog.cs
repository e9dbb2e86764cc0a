/// <summary>
/// On activation, starts the "table" dialog and reports success.
/// </summary>
public class SorcerersTableDialog : ActivatableObject
{
	protected override ActivationResult ActivateInternal()
	{
		SceneManager.Dialogs.script.many( "table" );

		return ActivationResult.Successful;
	}
}
