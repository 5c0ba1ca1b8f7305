/*
 * The logout button closes the current dialog and then disconnects Facebook through FBHelper.
 */
using UnityEngine;
using UnityEngine.UI;
using RalbeVex.Public;
using AY_Localization = RalbeVex.Public.AY_Localization;
using SYVORIX.UIFrame;

public class LogoutDialog : AY_DialogView
{
    private static void OnBtnLogoutFBClick()
    {
        AY_ViewManager.main.CloseCurrDialogByDef();
        FBHelper.DisConnectFB();
    }
}
