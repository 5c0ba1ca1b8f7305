/*
 * The retry button closes this dialog with no effect and calls FBHelper.TryAgain.
 */
using UnityEngine;
using RalbeVex.Public;
using SYVORIX.UIFrame;

public class FBFailedDialog : AY_DialogView
{
    void OnBtnFBTryAgainClick()
    {
        viewManager.CloseCurrDialog(AY_EffectType.None);
        FBHelper.TryAgain();
    }
}
