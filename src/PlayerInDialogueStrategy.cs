/*
 * Dialogue handler state; it overrides nothing, so every base handler call does nothing.
 */
using UnityEngine;

public class PlayerInDialogueStrategy : PlayerInputHandlerStrategy
{
    public PlayerInDialogueStrategy() : base()
    {
        HandlerName = PlayerHandlerName.PlayerInDialogue;
    }
}
