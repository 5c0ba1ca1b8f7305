/*
 * Shows the screen reached after finishing the game, then sends the player back to HomeScreen,
 * sometimes through a questionnaire or rating dialog first. OnLoad stores the LevelWinInfo that
 * ShowRate and OnBtnAfterFinishClick later read, so it must run before either of them.
 * m_RateOccasion decides when the prompt is checked. OnEnterEnd starts ShowRate shortly after the
 * entry transition. OnContinue makes the continue button and the Android back key run the same
 * checks and attach a close listener to the dialog they open. The questionnaire check is tried
 * before the rating check, so each path opens at most one of the two dialogs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using SYVORIX.UIFrame;


/// <summary>
/// 游戏通关界面。
/// </summary>
public class FinishGameScreen : SYVORIX.UIFrame.AY_ScreenView
{
    /// <summary>
    /// The two moments at which a rating prompt can be offered; m_RateOccasion picks one.
    /// </summary>
    public enum RateOccasion { OnEnterEnd, OnContinue }

    /// <summary>
    /// 打分拉起时机。
    /// 
    /// 在进入界面末尾拉起打分，或在点击"Continue"后拉起打分。
    /// </summary>
    [SerializeField]
    private RateOccasion m_RateOccasion;

    [SerializeField]
    private string m_EnterBeginAudio = "FinishGame"; //进入时的音频。

    /// <summary>
    /// Set in OnLoad with an as-cast, so it is null if the load argument was of another type;
    /// ShowRate and OnBtnAfterFinishClick read IsNewLevel from it.
    /// </summary>
    private Player.LevelWinInfo winInfo;

    public override void OnInit()
    {
        base.OnInit();
        this.rectTransform.TransformFullParent();
    }

    public override void OnLoad(System.Object args)
    {

        base.OnLoad(args);
        winInfo = args as Player.LevelWinInfo;
    }

    public override void OnEnterBegin()
    {
        base.OnEnterBegin();

        //播放指定的进入音频。
        if (!string.IsNullOrEmpty(m_EnterBeginAudio))
        {
            RalbeVex.Public.AY_AudioMgr.PlayLongSound(m_EnterBeginAudio);
        }
    }
    public override void OnEnterEnd()
    {
        base.OnEnterEnd();

        //如果进入界面末尾拉起打分，延时启动协程显示打分对话框。
        if (m_RateOccasion == RateOccasion.OnEnterEnd) {
            // The 0.1 second wait happens inside ShowRate, so it counts from the end of the entry
            // transition.
            StartCoroutine(ShowRate(0.1f));
        }
    }
    private System.Collections.IEnumerator ShowRate(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Both branches also need IsNewLevel, so replaying an already finished level opens neither
        // dialog here. When both helper checks pass, the questionnaire is the one shown.
        if (RateHelper.RequireShowQuestionnaire(GameApp.levelMgr.packCount) && winInfo.IsNewLevel)
        {
            PopupQuDialog();
        }
        else if (RateHelper.RequireShowRate(GameApp.levelMgr.packCount) && winInfo.IsNewLevel) {
            //打开打分对话框。
            PopupRateDialog();
        }
    }

    private void PopupQuDialog()
    {
        viewManager.PopupDialogByDef("QuestionnaireDialog");
    }

    private void PopupRateDialog()
    {
        viewManager.PopupDialogByDef("RateDialog");
    }

    private void OnBtnShareTClick()
    {
        ShareHelper.Share(
            ShareHelper.Platform.Twitter, false,
            (bool success, bool hasReward) =>
            {
            });
    }
    private void OnBtnShareFClick()
    {
        ShareHelper.Share(
            ShareHelper.Platform.Facebook, false,
            (bool success, bool hasReward) =>
            {
            });
    }

    /// <summary>
    /// Runs after a questionnaire or rating dialog closes with detail 1. Waiting until the end of
    /// the frame lets the view manager settle its current view before that view is cast to
    /// AY_DialogView and given the HomeScreen handler.
    /// </summary>
    private System.Collections.IEnumerator AddTopDlgListener()
    {
        yield return new WaitForEndOfFrame();

        //设置TopDialog的关闭处理。打开设置对话框时，其中的返回HomeScreen事件被阻挡，
        //所以在此先自定义关闭TopDialog时的行为。
        UnityAction<int> onTopDlgClose = delegate(int detail)
        {
            viewManager.GotoScreen("HomeScreen", GetEffectParam("HomeScreen", viewName, SCREEN_BACK));
        };

        (viewManager.GetCurrScreenOrDialog() as SYVORIX.UIFrame.AY_DialogView).onClose.AddListener(onTopDlgClose);
    }

    private void OnBtnAfterFinishClick()
    {
        //多次调用Show()造成启动多个协程,打开多个评价界面
        SetDisable();
        // One listener serves both dialogs. Detail 1 keeps this screen disabled and hands over to
        // AddTopDlgListener; any other detail goes straight to HomeScreen.
        UnityAction<int> onRateClose = delegate(int detail)
        {
            if (detail == 1) { //同意打评。禁用界面。
                this.SetDisable();

                StartCoroutine(AddTopDlgListener());
            }
            else { //不同意打评。
                viewManager.GotoScreen("HomeScreen", GetEffectParam("HomeScreen", viewName, SCREEN_BACK));
            }
        };
        if (m_RateOccasion == RateOccasion.OnContinue) {
            if (RateHelper.RequireShowQuestionnaire(GameApp.levelMgr.packCount) &&
                winInfo.IsNewLevel)
            {
                PopupQuDialog();
                // The dialog is looked up by name two frames after the popup call rather than in
                // the same frame, and only then is the listener attached.
                WaitForFramesDo(2, () =>
                {
                    //不同于设置对话框，该界面还存在。
                    viewManager.GetDialog("QuestionnaireDialog").onClose.AddListener(onRateClose);
                });
            }
             else if (RateHelper.RequireShowRate(GameApp.levelMgr.packCount) && 
                 winInfo.IsNewLevel) {

                //打开打分对话框。
                PopupRateDialog();

                WaitForFramesDo(2, () => {
                    //不同于设置对话框，该界面还存在。
                    viewManager.GetDialog("RateDialog").onClose.AddListener(onRateClose);
                });
            }
            else {
                // Neither prompt is due, so continuing goes home directly.
                viewManager.GotoScreen("HomeScreen", GetEffectParam("HomeScreen", viewName, SCREEN_BACK));
            }
        } else {
            viewManager.GotoScreen("HomeScreen", GetEffectParam("HomeScreen", viewName, SCREEN_BACK));
        }
    }

    /// <summary>
    /// The Android back key behaves exactly like the continue button.
    /// </summary>
    private void OnAndroidBackClick() {
        OnBtnAfterFinishClick();
    }


    /// <summary>
    /// Closes the current dialog with no effect before popping RateAppDialog, so the two dialogs
    /// are not stacked.
    /// </summary>
    void OnBtnRateClick()
    {
        viewManager.CloseCurrDialog(SYVORIX.UIFrame.AY_EffectType.None);
        viewManager.PopupDialogByDef("RateAppDialog");
    }
}
