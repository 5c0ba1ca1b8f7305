/*
 * Confirms spending hints to reveal a solution. The cost comes from the "sol_cost_hint" parameter
 * and is shown in singular or plural wording. closeDetail is 0 for an ordinary close and 1 when
 * the player chooses to use the solution.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class SolutionDialog : AY_DialogView
{

	private int solCostHint = 1;
    [SerializeField]
    private Text m_solutionConfrim;

    public override void OnInit()
	{
		base.OnInit();

		AY_ViewUtil.TransformFullParent(rectTransform);
	}

    public override void OnLoad(object args)
    {
        base.OnLoad(args);

        closeDetail = 0;

		solCostHint = AY_Data.GetInt("appparams", "sol_cost_hint", ParamsUtils.GetDefault<int>("sol_cost_hint"));
        string strContent = null;
        // A cost of 1 or less uses the singular text.
        if (solCostHint <= 1)
        {
            strContent = string.Format(AY_Localization.GetText("SolutionConfirm_Single"), solCostHint);
        }
        else
        {
            strContent = string.Format(AY_Localization.GetText("SolutionConfirm_Plural"), solCostHint);
        }
       SetText(strContent);
    }
        
    private void OnBtnUseSolutionClick()
    {
        closeDetail = 1;

        NormalClose();
    }
    private void SetText(string text)
    {
        m_solutionConfrim.text = text;
    }
}
