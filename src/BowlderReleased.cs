/// <summary>
/// A separate StateMachineListener type adding no fields or methods.
/// </summary>
public class BowlderReleased : StateMachineListener
{
}
