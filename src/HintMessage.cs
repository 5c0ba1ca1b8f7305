/*
 * Shows a message bar that moves 160 units down, holds, moves back, and then reports completion
 * through onAnimComplete with the view name. OnInit hides the bar. Each Show call reveals it, sets
 * the text and starts a new DoEffect coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SYVORIX.UIFrame;

/// <summary>
/// 作用：移动飞到屏幕顶部的提示文字效果
/// </summary>
public class HintMessage : AY_MessageView
{
    /// <summary>
    /// 警告信息栏。
    /// </summary>
	public GameObject MessageBar;

    public Text      Message;
    public TweenPosition mEffect;

    /// <summary>
    /// Seconds the bar stays at its lowered position between the two moves.
    /// </summary>
    private float delay = 2f;

    /// <summary>
    /// 初始化提示文字
    /// </summary>
    public override void OnInit()
    {
        this.rectTransform.TransformFullParent();
        base.OnInit();
        MessageBar.SetActive(false);
    }

    /// <summary>
    /// 提示显示信息以及标题
    /// </summary>
    public override void Show(string msg, string title = null, System.Object args = null)
    {
        MessageBar.SetActive(true);
        Message.text = msg;

        StartCoroutine(DoEffect());
    }

    /// <summary>
    /// 开启一个协程让提示文字飞到屏幕顶部
    /// </summary>
    private IEnumerator DoEffect()
    {
        Vector3 curPos = transform.localPosition;
        // The start position is captured before the first wait, so the return move goes back to
        // where the view was when DoEffect began. Timeline: wait 0.6 s, move down over 0.3 s, hold
        // until 2.6 s, then move back. Completion is reported at 2.8 s, while the return tween
        // still has 0.1 s to run.
        Vector3 toPos = curPos + new Vector3(0, -160f, 0);
        yield return new WaitForSeconds(0.6f);
        AY_Tween.MoveTo(gameObject, AY_Tween.Hash("position", toPos,
            "time", 0.3f, "islocal", true, "easetype", AY_Tween.EaseType.easeInSine));
        yield return new WaitForSeconds(delay);
        AY_Tween.MoveTo(gameObject, AY_Tween.Hash("position", curPos,
            "time", 0.3f, "islocal", true, "easetype", AY_Tween.EaseType.easeInSine));
        yield return new WaitForSeconds(0.2f);
        onAnimComplete.Invoke(viewName);
    }
}
