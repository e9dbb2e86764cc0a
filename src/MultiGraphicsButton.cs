/*
 * Extends the standard button so its state tint reaches every Graphic under targetGraphic, not
 * just the target itself. Awake collects those graphics once, and each state transition
 * cross-fades all of them to the matching color from the button's color block.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class MultiGraphicsButton : Button
{
    Graphic[] graphics;

    protected override void Awake()
    {
        base.Awake();
        if (targetGraphic != null)
        {
            graphics = targetGraphic.GetComponentsInChildren<Graphic>();
        }
    }

    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        base.DoStateTransition(state, instant);

        Color targetColor;
        switch (state)
        {
            case SelectionState.Normal:
                targetColor = colors.normalColor;
                break;
            case SelectionState.Highlighted:
                targetColor = colors.highlightedColor;
                break;
            case SelectionState.Pressed:
                targetColor = colors.pressedColor;
                break;
            case SelectionState.Disabled:
                targetColor = colors.disabledColor;
                break;
            // Any other state, such as Selected, tints white.
            default:
                targetColor = Color.white;
                break;
        }
        ColorTween(targetColor, instant);
    }


    void ColorTween(Color targetColor, bool instant)
    {
        if (graphics == null)
        {
            return;
        }
        for (int i = 0; i < graphics.Length; i++)
        {
            // Instant transitions fade over zero seconds; otherwise the color block's fadeDuration
            // is used.
            graphics[i].CrossFadeColor(targetColor, instant ? 0f : this.colors.fadeDuration, true, true);
        }
    }
}
