/*
 * Runs a "new version" dialog whose single Go button closes it and then, depending on the m_GoItem
 * chosen in the inspector, opens the puzzle-creation screen or enters the daily puzzle. With None,
 * the button only closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class NewVersionDialog : AY_DialogView
{
    public enum GoItem
    {
        None,
        CreatePuzzle,
        DailyPuzzle
    }

    [SerializeField]
    private GoItem m_GoItem;

    /// <summary>
    /// Records the entry event and saves the top daily level before checking it. The game switches
    /// to Daily mode and opens the play screen only when the level manager reports a valid daily
    /// level; otherwise it shows the daily-failure dialog.
    /// </summary>
    private void GoDailyPuzzle()
    {
        AY_GTA.TrackeventDailyLevelEnter(GameApp.player.GetDailyLevelState(), "HomeScreen");
        GameApp.player.SaveDailyTopReachedLevel();

        if (GameApp.levelMgr.IsEffectiveDailyLevel)
        {
            GameApp.Mode = GameMode.Daily;
            AY_ViewManager.main.GotoScreenForward("PlayGroundScreen");
        }
        else
        {
            AY_ViewManager.main.PopupDialogByDef("DailyFailedDialog");
        }
    }

    /// <summary>
    /// The dialog is closed before the next screen or dialog is opened.
    /// </summary>
    private void OnBtnGoClick()
    {
        viewManager.CloseCurrDialogByDef();

        if (m_GoItem == GoItem.CreatePuzzle)
        {
            viewManager.GotoScreenForward("CreatePuzzleScreen");
        }
        else if (m_GoItem == GoItem.DailyPuzzle)
        {
            GoDailyPuzzle();
        }
    }
}                    
