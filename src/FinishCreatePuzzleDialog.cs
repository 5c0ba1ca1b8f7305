/*
 * End-of-puzzle dialog that shows a random title taken from the '>'-separated localized
 * DailyFinished1 text and reports the button used through closeDetail: 1 for create, 0 for later.
 */
using UnityEngine;
using UnityEngine.UI;

using RalbeVex.Public;
using AY_Localization = RalbeVex.Public.AY_Localization;
using SYVORIX.UIFrame;
using System;
public class FinishCreatePuzzleDialog : AY_DialogView
{
    [SerializeField]
    private Text m_GradeText;
    private string[] Titles;
    private Player.LevelWinInfo winInfo;

    public override void OnInit()
    {
        base.OnInit();
        Titles = AY_Localization.GetText("DailyFinished1").Split(new char[] { '>' });
    }

    public override void OnLoad(object args)
    {
        base.OnLoad(args);
        // closeDetail is reset to 0 on each load, so closing any other way also counts as later.
        closeDetail = 0;
        winInfo = args as Player.LevelWinInfo;
        UpdateView();
    }

    private void OnBtnCreateClick()
    {
        closeDetail = 1;
        NormalClose();
    }

    private void OnBtnLaterClick()
    {
        closeDetail = 0;
        NormalClose();
    }

    private void UpdateView()
    {
        // get text
        if (m_GradeText != null)
        {
            // The int overload of Random.Range excludes its upper bound, so the index stays inside
            // Titles.
            int index = UnityEngine.Random.Range(0, Titles.Length);
            m_GradeText.text = Titles[index];
        }
    }

}
