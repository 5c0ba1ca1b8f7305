/*
 * Star-rating dialog. A star click sets the level, and OK opens the rate-app dialog for 5 stars or
 * the email dialog for fewer.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class RateDialog : AY_DialogView
{

    public Image[] RateStar;
    public Sprite WhiteStar;
    public Sprite YellowStar;

    private int selectedLevel = 5;

    public override void OnLoad(object args)
    {
        base.OnLoad(args);

        SetStarLevel(5);
    }

    /// <summary>
    /// The loop always touches five entries, so RateStar must hold at least five images. For
    /// example, level 3 turns stars 0 to 2 yellow and stars 3 and 4 white.
    /// </summary>
    private void SetStarLevel(int level)
    {
        for (int i = 0; i < 5; i++)
        {
            RateStar[i].sprite = i < level ? YellowStar : WhiteStar;
        }

        selectedLevel = level;
    }

    private void OnBtnStar5Click()
    {
        SetStarLevel(5);
    }

    private void OnBtnStar4Click()
    {
        SetStarLevel(4);
    }

    private void OnBtnStar3Click()
    {
        SetStarLevel(3);
    }

    private void OnBtnStar2Click()
    {
        SetStarLevel(2);
    }

    private void OnBtnStar1Click()
    {
        SetStarLevel(1);
    }

    /// <summary>
    /// closeDetail is set to 1 before closing. Any rating below 5 leads to the email dialog.
    /// </summary>
    private void OnBtnOKClick()
    {
        closeDetail = 1;

        viewManager.CloseCurrDialog();

        if (selectedLevel < 5)
        {
            viewManager.PopupDialogByDef("SendEmailDialog");
        }
        else
        {
            viewManager.PopupDialogByDef("RateAppDialog");
        }
    }
}
