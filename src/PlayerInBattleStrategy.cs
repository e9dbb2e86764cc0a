/*
 * In battle, every tap from any source becomes a simple attack, and the tap position and source
 * name are ignored.
 */
using UnityEngine;
public class PlayerInBattleStrategy : PlayerInputHandlerStrategy
{
    public PlayerInBattleStrategy() : base()
    {
        HandlerName = PlayerHandlerName.PlayerInBattle;
    }

    public override void HandleTapInPosition(InputSourcesName inputName, Vector2 position)
    {
        CustomInput.PerformAction(InputAxises.SimpleAttack);
    }
}
