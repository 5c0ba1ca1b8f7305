/*
 * Decides, from finished packs and flags in the eventrecorder category, whether to offer the
 * rating prompt or the questionnaire. It also records the flags, tracking events and reward when
 * the player responds. The player's _qu_test and _rate_test flags force the prompts whatever the
 * progress.
 */
using RalbeVex.Public;
using UnityEngine;

/// <summary>
/// When to ask for a rating or the questionnaire, what their buttons do, and their tracking.
/// </summary>
public static class RateHelper
{
    // Packs whose last level the player has finished.
    private static int FinishedPacks()
    {
        LevelMgr levelMgr = GameApp.levelMgr;
        int finished = 0;
        for (int p = 1; p <= levelMgr.packCount; p++)
        {
            // A pack counts as finished when the value ConvertToLevel gives for its last level is
            // below the player's TopLevel. Packs are numbered from 1 here while the packs list is
            // indexed from 0.
            if (levelMgr.ConvertToLevel(p, levelMgr.packs[p - 1].levelCount) < GameApp.player.TopLevel)
            {
                finished++;
            }
        }
        return finished;
    }

    public static bool RequireShowQuestionnaire(int packCount)
    {
        return GameApp.player._qu_test
            || (FinishedPacks() >= packCount && !AY_Data.GetBool("eventrecorder", "QuestionnaireCmpl"));
    }

    public static bool RequireShowRate(int packCount)
    {
        return GameApp.player._rate_test
            || (FinishedPacks() >= packCount && !AY_Data.GetBool("eventrecorder", "RatePressed"));
    }

    public static void HandleQuestionnaireBegin()
    {
        AY_GTA.Trackevent("QuestionnaireBegin", string.Empty);
    }

    // The questionnaire's reward is given once.
    public static void HandleQuestionnaireCmpl()
    {
        // The flag is checked and set before the reward, so a second completion gives nothing. It
        // also stops RequireShowQuestionnaire from offering the questionnaire again unless
        // _qu_test is set.
        if (!AY_Data.GetBool("eventrecorder", "QuestionnaireCmpl"))
        {
            AY_Data.SetBool("eventrecorder", "QuestionnaireCmpl", true);
            int reward = AY_Data.GetInt("appparams", "qu_reward", ParamsUtils.GetDefault<int>("qu_reward"));
            HintMgr.IncreaseHint(reward, 3, reward + "_0", 0.5f);
        }
    }

    public static void TrackQuestionCmpl(int question, int answer)
    {
        AY_GTA.Trackevent("QuestionCmpl", question + " " + answer);
    }

    public static void TrackQuestionnaireCmpl(string button, int count, int complete)
    {
        AY_GTA.Trackevent("QuestionnaireCmpl", button + " " + count + " " + complete);
    }

    public static void HandleRateBtnClicked(string button)
    {
        AY_GTA.Trackevent("RateClick", button);
        Application.OpenURL(AY_Data.GetString("appcfg", "store_url", string.Empty));
        // Setting RatePressed stops RequireShowRate from asking again unless _rate_test is set.
        // The flag is set even when store_url is empty.
        AY_Data.SetBool("eventrecorder", "RatePressed", true);
    }

    public static void HandleEmailBtnClickedWithRate()
    {
        AY_RalbeVex.SendSupportMail();
        AY_Data.SetBool("eventrecorder", "RateEmailed", true);
    }
}
