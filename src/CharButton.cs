/*
 * Draws one letter cell of the board and passes on its pointer events. Init stores the CharItem
 * and style, sizes the rect, sets the font size and makes the cell interactable, then resets it
 * and shows the letter. SetCurrState saves the previous state in oldState and picks the background
 * sprite and text colour from the style's current segment. PlayAnim runs iTween scale tweens on
 * animArea or a UI fade on the whole cell, and PrepareAnim sets the first frame of the enter
 * animation. Pointer down and enter raise the cell's events only when it is interactable and holds
 * a letter.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One letter cell of the board. Its pointer area (an AY_HitArea child) hands the pointer
/// events to it; it raises them with its CharItem.
/// </summary>
public class CharButton : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{
    /// <summary>
    /// Both Solving states use the solution sprite. Pressed and PressedAndSolving share the pressed
    /// text colour.
    /// </summary>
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
        public float pressTime = 0.1f;
    }

    public ClickTrigger clickTrigger = new ClickTrigger();
    public HoverTrigger hoverTrigger = new HoverTrigger();
    public TransitionParam transition = new TransitionParam();
    // Object the enter/exit animations scale.
    public GameObject animArea;

    [SerializeField]
    private Image m_Background;
    [SerializeField]
    private Text m_Text;

    private CoreController.CharButtonStyle style;
    private CanvasGroup group;

    // The cell's letter.
    public CharItem data { get; private set; }

    public State currState { get; private set; }

    // State before the last change.
    public State oldState { get; private set; }

    public float preferredWidth
    {
        get { return (transform as RectTransform).sizeDelta.x; }
    }

    public float preferredHeight
    {
        get { return (transform as RectTransform).sizeDelta.y; }
    }

    // Local position saved by MarkOrigPos.
    public Vector3 origPos { get; private set; }

    public bool interactable { get; set; }

    /// <summary>
    /// Adds the CanvasGroup on first use and keeps it for later alpha changes.
    /// </summary>
    private CanvasGroup Group
    {
        get
        {
            if (group == null)
            {
                group = gameObject.AddComponent<CanvasGroup>();
            }
            return group;
        }
    }

    public void Init(CoreController owner, CharItem data, Vector2 cellSize, CoreController.CharButtonStyle style)
    {
        this.data = data;
        this.style = style;
        (transform as RectTransform).sizeDelta = cellSize;
        m_Text.fontSize = style.currSegment.fontSize;
        interactable = true;
        Reset();
        UpdateCharDisplay();
    }

    public void SetCurrState(State s, bool useTransition = false)
    {
        // oldState takes the previous state even when the new state is the same, so after a
        // repeated call both hold the same value.
        oldState = currState;
        currState = s;
        CoreController.CharBtnStyleSegment segment = style.currSegment;
        switch (s)
        {
            case State.Pressed:
                m_Background.sprite = segment.pressedSprite;
                m_Text.color = style.pressedTextColor;
                break;
            // A pressed solution cell keeps the solution sprite but uses the pressed text colour.
            // An unpressed solution cell uses textSlnColor instead.
            case State.PressedAndSolving:
                m_Background.sprite = segment.solutionSprite;
                m_Text.color = style.pressedTextColor;
                break;
            case State.NormalAndSolving:
                m_Background.sprite = segment.solutionSprite;
                m_Text.color = style.textSlnColor;
                break;
            // Normal lands here, as does any other value.
            default:
                m_Background.sprite = segment.sprite;
                m_Text.color = style.textColor;
                break;
        }
    }

    public void PlayAnim(string animName, float duration, AnimationCurve curve = null)
    {
        // When a curve is given, it is passed to iTween as the easetype; without one, the tween is
        // linear.
        object ease = curve != null ? (object)curve : iTween.EaseType.linear;
        if (animName == "enter" || animName == "exit")
        {
            // "enter" scales animArea to 1 on x and y, and "exit" scales it to 0. Names other than
            // these and "fadeOut" do nothing.
            float to = animName == "enter" ? 1f : 0f;
            iTween.ScaleTo(animArea, iTween.Hash("x", to, "y", to, "time", duration, "easetype", ease));
        }
        else if (animName == "fadeOut")
        {
            // Fades the whole cell, not just animArea. Only Reset sets the alpha back to 1.
            iTween.UGUIFadeTo(gameObject, iTween.Hash("alpha", 0f, "time", duration, "easetype", ease));
        }
    }

    // Puts the cell in the first frame of an animation.
    public void PrepareAnim(string animName)
    {
        if (animName == "enter")
        {
            // Only "enter" has a prepared frame: zero scale, so the enter tween grows the cell
            // from nothing.
            animArea.transform.localScale = Vector3.zero;
        }
    }

    public void MarkOrigPos()
    {
        origPos = transform.localPosition;
    }

    public void Reset()
    {
        // Undoes both an exit scale and a fadeOut alpha, so a reused cell starts fully visible.
        animArea.transform.localScale = Vector3.one;
        Group.alpha = 1f;
        // currState is set to Normal first, so SetCurrState also records Normal as oldState and no
        // earlier state survives the reset.
        currState = State.Normal;
        SetCurrState(State.Normal);
    }

    // Shows the data's letter; an empty cell shows nothing.
    public void UpdateCharDisplay()
    {
        bool empty = data.IsNullChar();
        // An empty cell hides animArea and its background and clears the text.
        animArea.SetActive(!empty);
        m_Background.enabled = !empty;
        m_Text.text = empty ? string.Empty : data.value.ToString();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Empty cells and cells that are not interactable raise no event.
        if (interactable && !data.IsNullChar())
        {
            clickTrigger.onDown.Invoke(data);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (interactable && !data.IsNullChar())
        {
            hoverTrigger.onEnter.Invoke(data);
        }
    }
}
