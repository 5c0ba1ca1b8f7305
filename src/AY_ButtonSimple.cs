/*
 * Shrinks this Selectable's GameObject to 0.7 scale with an easeOutBack tween on press, and tweens
 * it back to 1 on the next state that isn't pressed.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AY_ButtonSimple : Selectable
{
    private bool pressed;

    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        if (state == SelectionState.Pressed)
        {
            AY_Tween.ScaleTo(gameObject,
                AY_Tween.Hash("x", 0.7, "y", 0.7, "easetype", AY_Tween.EaseType.easeOutBack));
            pressed = true;
        }
        else
        {
            // Restores only after a press, so plain highlight changes don't start tweens.
            if (pressed)
            {
                AY_Tween.ScaleTo(gameObject,
                    AY_Tween.Hash("x", 1, "y", 1, "easetype", AY_Tween.EaseType.easeOutBack));
                pressed = false;
            } 
        }
    }
}
