using UnityEngine;
using RalbeVex.Public;
using LanbeBex.Utility.UI;
using SYVORIX.UIFrame;

public class FBFailedDialog : AY_DialogView
{
    void OnBtnFBTryAgainClick()
    {
        viewManager.CloseCurrDialog(AY_EffectType.None);
        FBHelper.TryAgain();
    }
}
