/// <summary>
/// Names player handler modes with explicit consecutive values 0–9, from ground, rope and ladder
/// movement to dialogue, battle, fishing, thinking and mount states.
/// </summary>
public enum PlayerHandlerName
{
    PlayerOnGround                  = 00,
    PlayerOnRope                    = 01,
    PlayerOnLadder                  = 02,
    PlayerInDialogue                = 03,
    PlayerInBattle                  = 04,
    PlayerOnFlyingPlatform          = 05,
    PlayerFishing                   = 06,
    SomeCharacterThinking           = 07,
    PlayerOnMushrooms               = 08,
    PlayerOnMount                   = 09
}
