/// <summary>
/// Goat that cycles through four dialogs on successive activations, goat1 to goat4 and then back to
/// goat1, always reporting a dialog result. The position is kept in a plain field, not in saved
/// state.
/// </summary>
public class GoatLevel6 : Goat
{
	private int dialogIndex = 0;

	private const string GOAT_DIALOG_0 = "goat1";
	private const string GOAT_DIALOG_1 = "goat2";
	private const string GOAT_DIALOG_2 = "goat3";
	private const string GOAT_DIALOG_3 = "goat4";

	protected override ActivationResult ActivateInternal()
	{
		switch ( dialogIndex )
		{
			case 0:
				DialogManager.RunDialog( GOAT_DIALOG_0 );
				dialogIndex ++;
				break;
			case 1:
				DialogManager.RunDialog( GOAT_DIALOG_1 );
				dialogIndex ++;
				break;
			case 2:
				DialogManager.RunDialog( GOAT_DIALOG_2 );
				dialogIndex ++;
				break;
			case 3:
				DialogManager.RunDialog( GOAT_DIALOG_3 );
				dialogIndex = 0;
				break;
		}

		return ActivationResult.Dialog;
	}

	public override ActivationResult Predict()
	{
		return ActivationResult.Dialog;
	}
}
