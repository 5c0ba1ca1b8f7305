using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One letter cell of the board.
/// </summary>
public class CharButton : MonoBehaviour
{
    public enum State
    {
        Normal,
        Pressed,
        NormalAndSolving,
        PressedAndSolving
    }

    /// <summary>
    /// An event that carries the cell's data.
    /// </summary>
    [Serializable]
    public class CharItemEvent : UnityEvent<CharItem>
    {
    }

    /// <summary>
    /// Pointer-down event of the cell.
    /// </summary>
    [Serializable]
    public class ClickTrigger
    {
        public CharItemEvent onDown = new CharItemEvent();
    }

    /// <summary>
    /// Pointer-enter event of the cell.
    /// </summary>
    [Serializable]
    public class HoverTrigger
    {
        public CharItemEvent onEnter = new CharItemEvent();
    }

    /// <summary>
    /// State change timing.
    /// </summary>
    [Serializable]
    public class TransitionParam
    {
        // Seconds of the press transition.
        public float pressTime;
    }

    public ClickTrigger clickTrigger = new ClickTrigger();
    public HoverTrigger hoverTrigger = new HoverTrigger();
    public TransitionParam transition = new TransitionParam();

    // Object the enter/exit animations scale.
    public GameObject animArea;

    // The cell's letter.
    public CharItem data
    {
        get { throw new NotImplementedException(); }
    }

    public State currState
    {
        get { throw new NotImplementedException(); }
    }

    // State before the last change.
    public State oldState
    {
        get { throw new NotImplementedException(); }
    }

    public float preferredWidth
    {
        get { throw new NotImplementedException(); }
    }

    public float preferredHeight
    {
        get { throw new NotImplementedException(); }
    }

    // Local position saved by MarkOrigPos.
    public Vector3 origPos
    {
        get { throw new NotImplementedException(); }
    }

    public bool interactable
    {
        set { throw new NotImplementedException(); }
    }

    public void Init(CoreController owner, CharItem data, Vector2 cellSize, CoreController.CharButtonStyle style)
    {
        throw new NotImplementedException();
    }

    public void SetCurrState(State s, bool useTransition = false)
    {
        throw new NotImplementedException();
    }

    public void PlayAnim(string name, float duration, AnimationCurve curve = null)
    {
        throw new NotImplementedException();
    }

    // Puts the cell in the first frame of an animation.
    public void PrepareAnim(string name)
    {
        throw new NotImplementedException();
    }

    public void MarkOrigPos()
    {
        throw new NotImplementedException();
    }

    public void Reset()
    {
        throw new NotImplementedException();
    }

    // Shows the data's letter.
    public void UpdateCharDisplay()
    {
        throw new NotImplementedException();
    }
}
