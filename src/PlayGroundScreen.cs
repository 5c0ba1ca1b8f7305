/*
 * Runs one level on screen. OnLoad subscribes to the hint count and calls LoadLevel, which picks
 * the level and record key for the current mode, hands the level, the record and a save callback
 * to CoreController, and builds the cells and answer boxes. OnEnterBegin calls PlayLevel to start
 * the enter animation. Each right word is checked for a win or a stuck board. Win passes the
 * result to Player's handler for the mode, then shows a dialog or screen whose close detail picks
 * the next step.
 */
using RalbeVex.Public;
using SYVORIX.UIFrame;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The screen where a level is played: it hands the level of the current mode to the board,
/// saves its record, and acts on the board's events and on its buttons.
/// </summary>
public class PlayGroundScreen : AY_ScreenView
{
    [SerializeField]
    private CoreController m_Core;
    [SerializeField]
    private ITitleUpdater m_Title;
    [SerializeField]
    private Text m_PressedText;
    [SerializeField]
    private Text m_HintText;
    [SerializeField]
    private GameObject m_OneKeyButton;

    private GameMode mode;

    private Player player
    {
        get { return GameApp.player; }
    }

    public override void OnInit()
    {
        base.OnInit();
        rectTransform.TransformFullParent();
        m_Core.onPressedStrChanged.AddListener(() => m_PressedText.text = m_Core.pressedString);
        m_Core.onCharClickOverstepped.AddListener(() => viewManager.PopupDialogByDef("SwipeDialog"));
        m_Core.onWordRightFinished.AddListener(OnWordRightFinished);
        // Both sound actions ignore their arguments, so every press and every right word plays the
        // same sound.
        m_Core.charPressedSoundAction = (int index) => AY_AudioMgr.PlaySound("CharPressed");
        m_Core.wordRightSoundAction = (int index, bool isLast) => AY_AudioMgr.PlaySound("WordRight");
    }

    public override void OnLoad(object args)
    {
        base.OnLoad(args);
        // HintMgr's event is static and outlives the screen, so the listener is added on each load
        // and removed in OnUnload.
        HintMgr.onHintChanged.AddListener(UpdateHintText);
        // The event fires only on a change, so the current count is shown at once.
        UpdateHintText(HintMgr.count);
        LoadLevel();
    }

    public override void OnEnterBegin()
    {
        base.OnEnterBegin();
        PlayLevel();
    }

    public override void OnUnload()
    {
        base.OnUnload();
        HintMgr.onHintChanged.RemoveListener(UpdateHintText);
        m_Core.UninitLevel();
    }

    private void UpdateHintText(int count)
    {
        m_HintText.text = count.ToString();
    }

    // Gives the board the level of the current mode, with its saved record.
    private void LoadLevel()
    {
        mode = GameApp.Mode;
        LevelInfo level;
        string key;
        if (mode == GameMode.Daily)
        {
            // Daily mode always plays today's level and overwrites the selected daily level. That
            // number also serves as the record key.
            player.SelectedDailyLevel = GameApp.levelMgr.CurrentDailyLevel;
            level = GameApp.levelMgr.GetDailyLevel(player.SelectedDailyLevel);
            key = player.SelectedDailyLevel.ToString();
        }
        else if (mode == GameMode.Fetched)
        {
            level = player.fetchedPuzzle;
            key = player.fetchedPuzzleID_Base10.ToString();
        }
        else
        {
            level = GameApp.levelMgr.GetLevel(player.SelectedMainLevel, player.SelectedSubLevel);
            key = player.SelectedLevel.ToString();
        }
        LevelRecord record = player.LoadLevelRecord(mode, key, level);
        // The lambda captures this call's mode and key, so saves go to the level loaded here even
        // if GameApp.Mode changes later.
        m_Core.saveRecordAction = (LevelRecord r) => player.SaveLevelRecord(mode, key, r);
        m_Core.InitLevel(level, record);
        m_Core.InitCharBlocks();
        m_Core.InitAnswer();
        m_Title.UpdateDisplay();
        // The one-key button appears only while Player's _onekey_test flag is on; GameCheat can
        // toggle it with the code "onekey_test".
        m_OneKeyButton.SetActive(player._onekey_test);
    }

    // The letters enter; the first level shows how to play; a board larger than before is mentioned.
    private void PlayLevel()
    {
        // Worked out before the animation starts, so the callback sees whether the level was
        // solved when play began. This is true only for Normal mode, level 1, unsolved.
        bool firstLevel = mode == GameMode.Normal && player.SelectedLevel == 1 && !m_Core.levelRecord.isSolved;
        m_Core.PlayCharEnterAnim(() =>
        {
            if (firstLevel)
            {
                m_Core.StartSimulatePlay();
            }
        }, 5);
        int size = m_Core.mapSize;
        // Compares the board with the first level of pack 1. For example, a size of 5 against 4
        // passes the key "SizeMention5" to ConditionEvent.
        if (size > GameApp.levelMgr.GetLevel(1, 1).mapSize)
        {
            player.ConditionEvent("SizeMention" + size, () => viewManager.PopupDialogByDef("SizeMentionDialog"));
        }
    }

    private void OnWordRightFinished(int wordIndex)
    {
        // A win is checked first; a stuck board is considered only while some word is still
        // missing.
        if (m_Core.IsAllWordRight())
        {
            Win();
        }
        else if (m_Core.isStuck)
        {
            viewManager.PopupDialogByDef("StackDialog");
        }
    }

    private void Win()
    {
        int tries = m_Core.levelTracker.trySwipeCount;
        if (mode == GameMode.Daily)
        {
            Player.LevelWinInfo daily = player.HandleDailyLevelWin(player.SelectedDailyLevel, m_Core.mapSize, tries);
            PopupDialogThen("FinishDailyDialog", daily, (int detail) =>
            {
                // Close detail 9 opens today's daily puzzle and 10 goes home. Any other detail
                // leaves the screen as it is.
                if (detail == 9)
                {
                    GoDailyPuzzle();
                }
                else if (detail == 10)
                {
                    GoHome();
                }
            });
        }
        else if (mode == GameMode.Fetched)
        {
            Player.LevelWinInfo fetched = player.HandleFetchedLevelWin(m_Core.mapSize, tries);
            PopupDialogThen("FinishCreatePuzzleDialog", fetched, (int detail) =>
            {
                // Detail 1 opens CreatePuzzleScreen; every other detail goes home.
                if (detail == 1)
                {
                    viewManager.GotoScreen("CreatePuzzleScreen", GetEffectParam("CreatePuzzleScreen", viewName, SCREEN_FORWARD));
                }
                else
                {
                    GoHome();
                }
            });
        }
        else
        {
            Player.LevelWinInfo winInfo = player.HandleNormalLevelUp(tries);
            // The test flags force these screens. Finishing all levels is checked before finishing
            // a pack.
            if (winInfo.IsAllLevelFinished || player._win_all_panel_test)
            {
                viewManager.GotoScreen("FinishGameScreen", GetEffectParam("FinishGameScreen", viewName, SCREEN_FORWARD), winInfo);
            }
            else if (winInfo.IsMainLevelFinished || player._win_main_panel_test)
            {
                viewManager.GotoScreen("WinMainLevelScreen", GetEffectParam("WinMainLevelScreen", viewName, SCREEN_FORWARD), winInfo);
            }
            else
            {
                // Any close detail of this dialog loads the next level.
                PopupDialogThen("WinSubLevelDialog", winInfo, (int detail) => NextLevel());
            }
        }
    }

    private void PopupDialogThen(string dialog, object args, UnityAction<int> onClose)
    {
        viewManager.PopupDialogByDef(dialog, args);
        // The listener goes onto the dialog instance that GetDialog returns after the popup has
        // opened.
        viewManager.GetDialog(dialog).onClose.AddListener(onClose);
    }

    private void NextLevel()
    {
        // The level is released first. LoadLevel then reads GameApp.Mode and the player's
        // selection again and loads whatever they name now.
        m_Core.UninitLevel();
        LoadLevel();
        PlayLevel();
    }

    // Today's daily puzzle, as NewVersionDialog goes to it.
    private void GoDailyPuzzle()
    {
        // True only when today's number is at least 1 and above the player's
        // DailyTopFinishedLevel; otherwise DailyFailedDialog opens.
        if (GameApp.levelMgr.IsEffectiveDailyLevel)
        {
            GameApp.Mode = GameMode.Daily;
            NextLevel();
        }
        else
        {
            viewManager.PopupDialogByDef("DailyFailedDialog");
        }
    }

    private void GoHome()
    {
        viewManager.GotoScreen("HomeScreen", GetEffectParam("HomeScreen", viewName, SCREEN_BACK));
    }

    private void OnBtnBackClick()
    {
        GoHome();
    }

    protected override void OnAndroidBackClick()
    {
        OnBtnBackClick();
    }

    private void OnBtnHintClick()
    {
        // A hint is taken from the count only when m_Core.UseHint returns true, so a refused hint
        // costs nothing.
        if (HintMgr.count <= 0)
        {
            OutOfHints();
        }
        else if (m_Core.UseHint())
        {
            HintMgr.UseHint(1);
        }
    }

    private void OutOfHints()
    {
        PopupDialogThen("OutOfHintDialog", null, (int detail) =>
        {
            if (detail == 1)
            {
                viewManager.PopupDialogByDef("MoreHintDialog");
            }
        });
    }

    private void OnBtnSolutionClick()
    {
        PopupDialogThen("SolutionDialog", null, (int detail) =>
        {
            // Only detail 1 confirms the solution.
            if (detail != 1)
            {
                return;
            }
            // The cost is read from appparams, falling back to the default. UseHint spends it only
            // when enough hints remain; otherwise the out-of-hints dialog opens.
            if (HintMgr.UseHint(AY_Data.GetInt("appparams", "sol_cost_hint", ParamsUtils.GetDefault<int>("sol_cost_hint"))))
            {
                m_Core.SolveLevel();
            }
            else
            {
                OutOfHints();
            }
        });
    }

    private void OnBtnResetClick()
    {
        m_Core.Reset();
    }

    private void OnBtnOneKeyClick()
    {
        // Solves the board at once and calls Win directly, without waiting for a word event.
        m_Core.SolveLevelNow();
        Win();
    }
}
