/*
 * Shown after a daily puzzle: it fills in a random title, reward-hint texts from appparams and a
 * countdown to the next daily. FixedUpdate re-reads the dp_ad and dp_ad_btn parameters and this
 * level's ad record on every step, then chooses whether the new-daily button, the watch-ad button
 * or the countdown is visible. A reward ad that returns 0 is recorded under a key built from the
 * current daily level, which hides the ad button for that level; any other result re-enables the
 * button after a second. The puzzle button closes with closeDetail 9 and the other button with 10.
 */
using UnityEngine;
using UnityEngine.UI;

using RalbeVex.Public;
using ay = RalbeVex.Public.AY_Data;
using AY_Localization = RalbeVex.Public.AY_Localization;
using SYVORIX.UIFrame;
using SYVORIX;

public class FinishDailyDialog : AY_DialogView
{
    /// <summary>
    /// Sound played when entry begins; an empty value plays nothing.
    /// </summary>
    [SerializeField]
    private string m_EnterBeginAudio = "AfterMain";
    [SerializeField]
    private Text m_AdRewardHintText;
    [SerializeField]
    private Text m_GradeText;
    [SerializeField]
    private Text m_PromptText;
    [SerializeField]
    private Text m_TimeText;
    [SerializeField]
    private Text m_BonuesText;
    [SerializeField]
    private GameObject m_WatchAdButton;
    [SerializeField]
    private GameObject m_NewDailyButton;
    private bool isAdWatchedAllReady;
    /// <summary>
    /// Seconds left until the next daily; -1 until OnLoad sets it, and any value at or below 0 is
    /// reloaded on the next countdown step.
    /// </summary>
    private float dailySurplusTime = -1f;
    /// <summary>
    /// Suffix of the record key; for daily level 12 the key is Daily12AdWatched.
    /// </summary>
    private string AdWatched = "AdWatched";
    private string[] Titles;
    private string timeShow;
    private Player.LevelWinInfo winInfo;

    public override void OnInit()
    {
        base.OnInit();
        Titles = AY_Localization.GetText("DailyFinished1").Split(new char[] { '>' });
    }

    public override void OnLoad(object args)
    {
        base.OnLoad(args);
        winInfo = args as Player.LevelWinInfo;

        UpdateView();
        dailySurplusTime = GameUtils.DailySurplusTime();
    }

    public override void OnEnterBegin()
    {
        base.OnEnterBegin();
        //play sound
        if (!string.IsNullOrEmpty(m_EnterBeginAudio))
        {
            AY_AudioMgr.PlaySound(m_EnterBeginAudio);
        }
    }

    private void OnBtnPuzzleClick()
    {
        // Tracks the entry with the current daily level state and saves the top reached level
        // before closing with code 9.
        AY_GTA.TrackeventDailyLevelEnter(GameApp.player.GetDailyLevelState(), "FinishDailyDialog");
        GameApp.player.SaveDailyTopReachedLevel();
        closeDetail = 9;
        NormalClose();
    }

    private void OnBtnAfterFinishDailyClick()
    {
        closeDetail = 10;
        NormalClose();
    }

    private void OnBtnWatchAdClick()
    {
        if (m_WatchAdButton != null)
        {
            // The button is disabled while the ad runs; SaveTheRecord turns it back on if the ad
            // does not return 0.
            m_WatchAdButton.GetComponent<AY_Button>().interactable = false;
        }
        AY_AdsUtils.ShowRewardAd(SaveTheRecord);
    }

    private void UpdateView()
    {
        //set text
        if (m_GradeText != null)
        {
            int index = Random.Range(0, Titles.Length);
            m_GradeText.text = Titles[index];
        }
        // The hint count from appparams picks the text: below 1 clears it, exactly 1 uses the
        // singular key, and a higher count uses the plural key, so 3 fills {0} of
        // DailyFinished3_Plural with 3.
        int getHintNum = RalbeVex.Public.AY_Data.GetInt("appparams", "dp_reward_hint", ParamsUtils.GetDefault<int>("dp_reward_hint"));
        if (m_BonuesText != null)
        {
            if (getHintNum < 1)
            {
                m_BonuesText.text = string.Empty;
            }
            else
            {
                if (getHintNum == 1)
                {
                    m_BonuesText.text = string.Format(AY_Localization.GetText("DailyFinished3_Single"), getHintNum);
                }
                else
                {
                    m_BonuesText.text = string.Format(AY_Localization.GetText("DailyFinished3_Plural"), getHintNum);
                }
            }
        }
        // The reward-ad hint text follows the same rule with the rv_reward count.
        int hintNumGot = RalbeVex.Public.AY_Data.GetInt("appparams", "rv_reward", ParamsUtils.GetDefault<int>("rv_reward"));
        if (m_AdRewardHintText != null)
        {
            if (hintNumGot < 1)
            {
                m_AdRewardHintText.text = string.Empty;
            }
            else
            {
                if (hintNumGot == 1)
                {
                    m_AdRewardHintText.text = string.Format(AY_Localization.GetText("AdRewardHint_Single"), hintNumGot);
                }
                else
                {
                    m_AdRewardHintText.text = string.Format(AY_Localization.GetText("AdRewardHint_Plural"), hintNumGot);
                }
            }
        }

    }
    /// <summary>
    /// Runs on every physics step while the dialog is open, so a newly recorded ad or changed
    /// parameter swaps the buttons without reopening the dialog.
    /// </summary>
    private void FixedUpdate()
    {
        int btnVisibility = RalbeVex.Public.AY_Data.GetInt("appparams", "dp_ad", ParamsUtils.GetDefault<int>("dp_ad"));
        int btnActivity = RalbeVex.Public.AY_Data.GetInt("appparams", "dp_ad_btn", ParamsUtils.GetDefault<int>("dp_ad_btn"));
        isAdWatchedAllReady = IsDailyAdWatched();

        UpdateCountDownText();
        // With dp_ad at 0, an effective daily level shows the new-daily button. Otherwise the ad
        // button appears only when no ad is recorded for this level, the current daily level has
        // reached the top reached level and dp_ad_btn is 1. In every other case the countdown
        // shows.
        if (btnVisibility == 0)
        {
            //Daily Failed
            if (GameApp.levelMgr.IsEffectiveDailyLevel)
            {
                m_PromptText.text = AY_Localization.GetText("DailyFinished2B");
                m_TimeText.gameObject.SetActive(false);
                m_NewDailyButton.SetActive(true);
                m_WatchAdButton.SetActive(false);
            }
            else if (!isAdWatchedAllReady && GameApp.levelMgr.CurrentDailyLevel >= GameApp.player.DailyTopReachedLevel && btnActivity == 1)
            {
                //Ad Watch
                m_PromptText.text = AY_Localization.GetText("DailyFinished2A");
                m_TimeText.gameObject.SetActive(false);
                m_NewDailyButton.SetActive(false);
                m_WatchAdButton.SetActive(true);
            }
            else
            {
                m_PromptText.text = AY_Localization.GetText("DailyFinished2A");
                m_TimeText.gameObject.SetActive(true);
                m_NewDailyButton.SetActive(false);
                m_WatchAdButton.SetActive(false);
            }
        }
        else
        {
            // With any nonzero dp_ad the ad button is never offered.
            if (GameApp.levelMgr.IsEffectiveDailyLevel)
            {
                //Daily Failed
                m_PromptText.text = AY_Localization.GetText("DailyFinished2B");
                m_TimeText.gameObject.SetActive(false);
                m_NewDailyButton.SetActive(true);
                m_WatchAdButton.SetActive(false);
            }
            else
            {
                //disable Ad Watch
                m_PromptText.text = AY_Localization.GetText("DailyFinished2A");
                m_TimeText.gameObject.SetActive(true);
                m_NewDailyButton.SetActive(false);
                m_WatchAdButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A result of 0 marks the current daily level as ad-watched in dailyrecorder, which hides the
    /// button on the next FixedUpdate; any other result waits 1 s and re-enables the button.
    /// </summary>
    private void SaveTheRecord(int adTag)
    {
        if (adTag == 0)
        {
            string dailyAdWatched = "Daily" + GameApp.levelMgr.CurrentDailyLevel + AdWatched;
            AY_Data.SetBool("dailyrecorder", dailyAdWatched, true);
        }
        else
        {
            WaitForSecondsDo(1f, () =>
            {
                //reset the button 
                if (m_WatchAdButton != null)
                {
                    m_WatchAdButton.GetComponent<AY_Button>().interactable = true;
                }
            });
        }

    }

    private bool IsDailyAdWatched()
    {
        string dailyAdWatched = "Daily" + GameApp.levelMgr.CurrentDailyLevel + AdWatched;
        return ay.GetBool("dailyrecorder", dailyAdWatched, false);
    }
    /// <summary>
    /// Called from FixedUpdate, where Time.deltaTime gives the fixed step, so the value falls by
    /// real seconds; once it is at or below 0 the next call reloads it from
    /// GameUtils.DailySurplusTime.
    /// </summary>
    private void UpdateCountDownText()
    {
        if (dailySurplusTime > 0f)
        {
            dailySurplusTime -= Time.deltaTime;
            timeShow = getTime(dailySurplusTime);
            m_TimeText.text = AY_Localization.GetText("DailyFinished3_Time") + timeShow;
            m_PromptText.text = AY_Localization.GetText("DailyFinished2A");
        }
        else
        {
            dailySurplusTime = GameUtils.DailySurplusTime();
        }
    }

    /// <summary>
    /// Formats seconds as zero-padded HH:MM:SS with hours wrapping at 24; 3725.4 gives hour 1,
    /// minute 62 % 60 = 2, second 5, so "01:02:05", and negative input gives "00:00:00".
    /// </summary>
    private string getTime(float time)
    {
        if (time < 0f)
        {
            return "00:00:00";
        }
        string result = "";
        int hour = Mathf.FloorToInt(time / 3600 % 24);
        if (hour / 10 >= 1)
        {
            result = result + "" + hour;
        }
        else
        {
            result = result + "0" + hour;
        }

        int minute = Mathf.FloorToInt(time / 60 % 60);
        if (minute / 10 >= 1)
        {
            result = result + ":" + minute;
        }
        else
        {
            result = result + ":0" + minute;
        }
        int second = Mathf.FloorToInt(time % 60);
        if (second / 10 >= 1)
        {
            result = result + ":" + second;
        }
        else
        {
            result = result + ":0" + second;
        }
        return result;
    }

    /// <summary>
    /// Reloads the remaining time when the app regains focus, so the countdown shows the current
    /// value after time away.
    /// </summary>
    private void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            dailySurplusTime = GameUtils.DailySurplusTime();
        }
    }


}
