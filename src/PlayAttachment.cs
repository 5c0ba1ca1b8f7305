/*
 * Resizes the answer background around view changes. After the view enters, it is widened by 100
 * on each side with its bottom edge at -400 from the anchors. It is restored before the view
 * exits.
 */
using UnityEngine;
using SYVORIX.UIFrame;

public class PlayAttachment : MonoBehaviour, IAY_ViewAttachment
{
    [SerializeField] private RectTransform m_AnswerBg;
    void Start()
    {

    }

    private void OnViewEnterEnd()
    {
        m_AnswerBg.offsetMin = new Vector2(-100, -400);
        m_AnswerBg.offsetMax = new Vector2(100, -150);
    }

    private void OnViewExitBegin()
    {
        m_AnswerBg.offsetMin = new Vector2(0, -10);
        m_AnswerBg.offsetMax = new Vector2(0, -150);
    }
}
