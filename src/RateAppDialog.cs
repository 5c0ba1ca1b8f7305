/*
 * Dialog inviting the player to rate the app. Opening it tracks a view event, and its button
 * closes it and hands off to RateHelper.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class RateAppDialog : AY_DialogView
{

	public override void OnLoad(object args)
	{
		base.OnLoad(args);

        AY_GTA.TrackeventRateView();
	}

    private void OnBtnToAppWinClick()
    {
        AY_ViewManager.main.CloseCurrDialogByDef();

        RateHelper.HandleRateBtnClicked("btn_ToAppWin");
    }

}
