/// <summary>
/// StateMachineListener with no added members; its behaviour is inherited.
/// </summary>
public class BattleStanceIdle : StateMachineListener
{
}
