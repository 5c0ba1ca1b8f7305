/*
 * Walks the player through a questionnaire with three stages: a start page, one page per entry in
 * m_QuestionItems, and a rate page. Titles come from the localized "QuTitles" array: index 0 is
 * the start title, index i+1 is the title of question i, and the last entry is the rate page
 * title. Each answer removes its listener, tracks the choice, and starts a coroutine that after
 * 0.3 seconds moves to the next question or to the rate page. cmplCount counts the answered
 * questions and is reported when the dialog is closed through Rate or through the X.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class QuestionnaireDialog : AY_DialogView
{

    [SerializeField]
    private GameObject[] m_QuestionItems = new GameObject[0];


    [SerializeField]
    private bool m_PreloadStreamAsset;

    [SerializeField]
    private Text m_StartTitleText, m_QuestionTitleText, m_RateTitleText;

    [SerializeField]
    private Text m_StartHintText, m_RateInfoText, m_RateHintText;

    [SerializeField]
    private GameObject m_StartObject, m_QuestionObject, m_RateObject;

    [SerializeField]
    private GameObject m_Bar;

    /// <summary>
    /// -1 until Start is pressed, then the index of the question on screen.
    /// </summary>
    private int currQuestionIdx = -1;
    private SimpleJSON.JSONArray titles;

    private AY_ToggleGroup currToggleGroup;

    /// <summary>
    /// Goes up once per answered question when the coroutine finishes.
    /// </summary>
    private int cmplCount = 0;

    public override void OnLoad(object args)
    {
        base.OnLoad(args);

        if (m_PreloadStreamAsset)
        {
            StreamTextureLoader[] childrenLoaders = GetComponentsInChildren<StreamTextureLoader>(true);
            foreach (StreamTextureLoader l in childrenLoaders)
            {
                l.Load();
            }
        }

        titles = AY_Data.GetJsonNode(AY_Localization.Language, "QuTitles").AsArray;

        m_StartObject.SetActive(true);
        m_QuestionObject.SetActive(false);
        m_RateObject.SetActive(false);

        for (int i = 0; i < m_QuestionItems.Length; i++)
        {
            m_QuestionItems[i].SetActive(false);
        }
        // Requires at least one question item. Only the first is left active, although it stays
        // hidden until m_QuestionObject is shown.
        m_QuestionItems[0].SetActive(true);

        m_StartTitleText.text = titles[0];

        int qu_reward = AY_Data.GetInt("appparams", "qu_reward", ParamsUtils.GetDefault<int>("qu_reward"));
        // The reward count picks the singular texts at 1 or less. m_RateInfoText is optional and
        // is filled only when it is set.
        if (qu_reward <= 1)
        {
            m_StartHintText.text = string.Format(AY_Localization.GetText("QuStartHint_Single"), qu_reward);

            if (m_RateInfoText != null)
            {
                m_RateInfoText.text = string.Format(AY_Localization.GetText("QuRateInfo_Single"), qu_reward);
            }

            m_RateHintText.text = string.Format(AY_Localization.GetText("QuRateHint_Single"), qu_reward);
        }
        else
        {
            m_StartHintText.text = string.Format(AY_Localization.GetText("QuStartHint_Plural"), qu_reward);

            if (m_RateInfoText != null)
            {
                m_RateInfoText.text = string.Format(AY_Localization.GetText("QuRateInfo_Plural"), qu_reward);
            }

            m_RateHintText.text = string.Format(AY_Localization.GetText("QuRateHint_Plural"), qu_reward);
        }

        RateHelper.HandleQuestionnaireBegin();
    }

    /// <summary>
    /// Shows the current question, hooks its toggle group and moves the progress bar to the same
    /// index. currQuestionIdx must already point at a valid item.
    /// </summary>
    private void CommitQuestion()
    {
        m_QuestionItems[currQuestionIdx].SetActive(true);
        currToggleGroup = m_QuestionItems[currQuestionIdx].GetComponentInChildren<AY_ToggleGroup>();
        currToggleGroup.onValueChanged.AddListener(OnQuestionSelectChanged);

        m_QuestionTitleText.text = titles[currQuestionIdx + 1];

        m_Bar.GetComponent<AY_ToggleGroup>().SelectedIndexSingle = currQuestionIdx;
    }

    IEnumerator NextQuestion()
    {
        yield return new WaitForSeconds(0.3f);

        m_QuestionItems[currQuestionIdx].SetActive(false);

        // On the last item the dialog goes to the rate page instead of advancing. For example,
        // with 3 items this happens once question 2 is done.
        if (currQuestionIdx >= m_QuestionItems.Length - 1)
        {
            m_QuestionObject.SetActive(false);
            m_RateObject.SetActive(true);
            m_RateTitleText.text = titles[titles.Count - 1];
        }
        else
        {
            currQuestionIdx++;
            CommitQuestion();
        }

        cmplCount++;
    }

    /// <summary>
    /// The listener is removed at once, so each question accepts only one answer, and input is
    /// blocked for the same 0.3 seconds the coroutine waits.
    /// </summary>
    private void OnQuestionSelectChanged(int idx)
    {
        currToggleGroup.onValueChanged.RemoveListener(OnQuestionSelectChanged);

        AY_AudioMgr.PlaySound("OnButtonClick");

        SetDisable(0.3f);

        RateHelper.TrackQuestionCmpl(currQuestionIdx, idx);

        StartCoroutine(NextQuestion());

        // This runs before the coroutine has moved past its wait, so currQuestionIdx still refers
        // to the question just answered. The progress bar is set to Length to mark every step as
        // done.
        if (currQuestionIdx >= m_QuestionItems.Length - 1)
        {
            RateHelper.HandleQuestionnaireCmpl();

            m_Bar.GetComponent<AY_ToggleGroup>().SelectedIndex = m_QuestionItems.Length;
        }
    }

    private void OnBtnStartClick()
    {
        m_StartObject.SetActive(false);
        m_QuestionObject.SetActive(true);

        currQuestionIdx = 0;
        CommitQuestion();
    }

    private void OnBtnRateClick()
    {
        viewManager.CloseCurrDialogByDef();

        RateHelper.HandleRateBtnClicked("btn_QuCmplRate");
        // The last argument is 1 only when every question was answered. For example, with 3 items
        // and cmplCount 3 it is 1, and with cmplCount 2 it is 0.
        RateHelper.TrackQuestionnaireCmpl("btn_rate", cmplCount, (cmplCount >= m_QuestionItems.Length ? 1 : 0));
    }

    protected override void NormalClose()
    {
        base.NormalClose();

        // Reports the same completion data as Rate, tagged as an X close.
        RateHelper.TrackQuestionnaireCmpl("btn_x", cmplCount, (cmplCount >= m_QuestionItems.Length ? 1 : 0));
    }

}
