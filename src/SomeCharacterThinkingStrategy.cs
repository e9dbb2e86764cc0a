/// <summary>
/// Makes any tap, from any input source and at any position, interrupt the current thought.
/// </summary>
public class SomeCharacterThinkingStrategy : PlayerInputHandlerStrategy
{
    public SomeCharacterThinkingStrategy()
    {
        HandlerName = PlayerHandlerName.SomeCharacterThinking;
    }

    public override void HandleTapInPosition(InputSourcesName inputName, UnityEngine.Vector2 position)
    {
        CustomInput.PerformAction(InputAxises.InteruptThought);
    }
}
