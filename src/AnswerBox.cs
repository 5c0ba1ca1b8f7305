/*
 * Shows one answer box in its current state. Init stores the item and style, sizes the rect, sets
 * the font size from the style's current segment and resets the box to Normal. SetCurrState then
 * picks the background sprite and text colour from that segment and the style. Light and Darken
 * only change the alpha of a CanvasGroup, so Reset sets alpha back to 1 before it redraws the box.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One box of the answer area: a letter of a word (shown once hinted or revealed), a
/// punctuation mark (always shown, no border) or the space between two words.
/// </summary>
public class AnswerBox : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hinted,
        Revealed
    }

    [SerializeField]
    private Image m_Background;
    [SerializeField]
    private Text m_Text;

    private CoreController.AnswerBoxStyle style;
    private CanvasGroup group;

    public AnswerCharItem data { get; private set; }

    public State currState { get; private set; }

    public float preferredWidth
    {
        get { return (transform as RectTransform).sizeDelta.x; }
    }

    public float preferredHeight
    {
        get { return (transform as RectTransform).sizeDelta.y; }
    }

    /// <summary>
    /// Adds the CanvasGroup the first time it is asked for and reuses the stored one after that.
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

    public void Init(CoreController owner, AnswerCharItem data, Vector2 boxSize, CoreController.AnswerBoxStyle style)
    {
        this.data = data;
        this.style = style;
        (transform as RectTransform).sizeDelta = boxSize;
        m_Text.fontSize = style.currSegment.fontSize;
        m_Text.transform.localScale = Vector3.one;
        Reset();
    }

    public void SetCurrState(State s, bool useTransition)
    {
        currState = s;
        // Punctuation and space boxes both draw no background.
        bool hasBox = !data.IsInactive() && !data.IsEmpty();
        m_Background.enabled = hasBox;
        // Text shows when the box is hinted or revealed, and for punctuation in every state. For
        // example, a Normal 'A' shows nothing and a Normal ',' shows ','.
        m_Text.text = (s != State.Normal || data.IsInactive()) ? data.value.ToString() : string.Empty;
        if (s == State.Hinted)
        {
            m_Background.sprite = style.currSegment.hintedSprite;
            m_Text.color = style.hintedTextColor;
        }
        else if (s == State.Revealed)
        {
            m_Background.sprite = style.currSegment.revealedSprite;
            m_Text.color = style.revealedTextColor;
        }
        else
        {
            m_Background.sprite = style.currSegment.borderSprite;
            // In Normal, letter boxes use textColor, and punctuation and space boxes use
            // inactiveTextColor.
            m_Text.color = hasBox ? style.textColor : style.inactiveTextColor;
        }
    }

    public void SetCharTextScale(Vector2 scale)
    {
        m_Text.transform.localScale = scale;
    }

    // Marks the box as one of the word to find next.
    public void Light(bool useAnim)
    {
        Group.alpha = 1f;
    }

    public void Darken()
    {
        // The dimmed alpha comes from the style, so one value applies to every box that shares it.
        Group.alpha = style.darkAlpha;
    }

    public void Reset()
    {
        Group.alpha = 1f;
        SetCurrState(State.Normal, false);
    }
}
