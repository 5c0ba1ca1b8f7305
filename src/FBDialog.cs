/*
 * The connect button closes the current dialog with no effect, then asks FBHelper to connect
 * Facebook and run its stacked operation.
 */
using UnityEngine;
using UnityEngine.UI;
using RalbeVex.Public;
using AY_Localization = RalbeVex.Public.AY_Localization;
using SYVORIX.UIFrame;

public class FBDialog : AY_DialogView
{
    private void OnBtnConnectFBClick()
    {
        viewManager.CloseCurrDialog(AY_EffectType.None);
        FBHelper.ConnectFBAndDoStackedOperation();
    }
}
