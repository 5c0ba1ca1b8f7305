/*
 * Dialog shown after a failed purchase. It keeps the goods id passed as the load argument and, on
 * Try Again, closes itself, blocks input, shows the loading indicator and retries the purchase
 * through HintMgr after 10 frames.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class ShopFailedDialog : AY_DialogView
{

    private string buyFailedId = string.Empty;

	public override void OnInit()
	{
		AY_ViewUtil.TransformFullParent(rectTransform);
		
		base.OnInit();
	}

    public override void OnLoad(object args)
    {
        base.OnLoad(args);

        // Any argument that is not a string gives null here.
        buyFailedId = args as string;
    }

    private void OnBtnStoreTryAgainClick()
    {
		viewManager.CloseCurrDialog ();

		AY_ViewManager.main.SetDisable ();
		AY_ViewManager.SetLoadingHud (true, 8f);

		GameUtils.WaitForFramesDo (10, () =>
		{
			HintMgr.TryBuyAgain(buyFailedId);
		});
    }
}
