/*
 * Shows the start screen's buttons and keeps its hint count in step with HintMgr while loaded.
 * When entering ends, it may pop one dialog. On a new version's first run this is the new version
 * dialog, once per app instance; otherwise it may be the notification request.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

/// <summary>
/// The start screen: the ways into the game, and the hint count.
/// </summary>
public class HomeScreen : AY_ScreenView
{
    [SerializeField]
    private Text m_HintText;

    // The app run that has shown the new version dialog.
    private static GameApp newVersionShownFor;

    public override void OnInit()
    {
        base.OnInit();
        rectTransform.TransformFullParent();
    }

    public override void OnLoad(object args)
    {
        base.OnLoad(args);
        // The event fires only on changes, so the current count is shown right away.
        HintMgr.onHintChanged.AddListener(UpdateHintText);
        UpdateHintText(HintMgr.count);
    }

    public override void OnUnload()
    {
        // Removing the listener stops hint changes from reaching this screen once it is unloaded.
        HintMgr.onHintChanged.RemoveListener(UpdateHintText);
        base.OnUnload();
    }

    public override void OnEnterEnd()
    {
        base.OnEnterEnd();
        if (GameApp.NewVersionFirstRun)
        {
            // The static field outlives the screen, so re-entering Home in the same app instance
            // doesn't show the dialog again.
            if (newVersionShownFor != GameApp.Instance)
            {
                newVersionShownFor = GameApp.Instance;
                viewManager.PopupDialogByDef("NewVersionDialog");
            }
        }
        else if (GameApp.player.TopLevel > 1
            && !AY_Notification.IsRegisterLocalRequstShown()
            && !AY_Data.GetBool("eventrecorder", "NotificationRequestPop"))
        {
            // It is marked before the popup, so later entries skip it; it is asked only once
            // TopLevel passes 1.
            AY_Notification.MarkRegisterLocalRequstShown();
            viewManager.PopupDialogByDef("NotificationRequestDialog");
        }
    }

    private void UpdateHintText(int count)
    {
        m_HintText.text = count.ToString();
    }

    private void OnBtnPlayClick()
    {
        viewManager.GotoScreenForward("PackScreen");
    }

    // Today's daily puzzle, as NewVersionDialog goes to it.
    private void OnBtnDailyClick()
    {
        AY_GTA.TrackeventDailyLevelEnter(GameApp.player.GetDailyLevelState(), "HomeScreen");
        GameApp.player.SaveDailyTopReachedLevel();

        // Without a playable daily level, the failure dialog shows instead and the mode stays
        // unchanged.
        if (GameApp.levelMgr.IsEffectiveDailyLevel)
        {
            GameApp.Mode = GameMode.Daily;
            viewManager.GotoScreenForward("PlayGroundScreen");
        }
        else
        {
            viewManager.PopupDialogByDef("DailyFailedDialog");
        }
    }

    private void OnBtnFetchPuzzleClick()
    {
        viewManager.PopupDialogByDef("FetchPuzzleDialog");
    }

    private void OnBtnCreatePuzzleClick()
    {
        viewManager.GotoScreenForward("CreatePuzzleScreen");
    }

    private void OnBtnLeaderBoardClick()
    {
        FBHelper.ShowConnectedDialog("LeaderBoardDialog");
    }

    private void OnBtnSettingClick()
    {
        viewManager.PopupDialogByDef("SettingDialog");
    }

    private void OnBtnHelpClick()
    {
        viewManager.PopupDialogByDef("HelpDialog");
    }

    private void OnBtnMoreHintsClick()
    {
        viewManager.PopupDialogByDef("MoreHintDialog");
    }
}
