/// <summary>
/// Plays the level's start dialog once on Start and listens to the inventory's onPicked event,
/// running the enough-arrows dialog when a picked arrow item has an amount of exactly 8. It
/// unsubscribes on disable.
/// </summary>
public class DialogLevel6 : Dialog
{
	private const string START_DIALOG = "levelStart";
	private const string ARROWS_DIALOG = "enoughArrows";
	private const int ARROWS_COUNT_TRIGGER = 8;

    public override void Start()
    {
        base.Start();
        once( START_DIALOG );
		SceneManager.inventory.onPicked += StartArrowsDialog;
    }

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
		if ( SceneManager.inventory != null )
		{
			SceneManager.inventory.onPicked -= StartArrowsDialog;
		}
	}

	private void StartArrowsDialog( Item item )
	{
		if ( item.Name == ItemName.ARROW && item.amount == ARROWS_COUNT_TRIGGER )
		{
			DialogManager.RunDialog( ARROWS_DIALOG );
		}
	}
}
