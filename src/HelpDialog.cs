/*
 * Help menu: one button opens the support web view, and the other two log a tutorial-view event
 * before popping up the stuck-help or the how-to-play dialog.
 */
using UnityEngine;
using UnityEngine.UI;

using RalbeVex.Public;
using AY_Localization = RalbeVex.Public.AY_Localization;
using SYVORIX.UIFrame;

public class HelpDialog : AY_DialogView
{
    void OnBtnSendEmailConfigClick()
    {
        AY_WebView.ShowSupport();
    }

    void OnBtnStackClick()
    {
        AY_GTA.TrackeventTutorialView("iamstuck", "btn_stuckHelp");
        AY_ViewManager.main.PopupDialogByDef("StackDialog");
    }

    void OnBtnHTPHelpClick()
    {
        AY_GTA.TrackeventTutorialView("howtoplay", "btn_HTPHelp");
        AY_ViewManager.main.PopupDialogByDef("HowToPlayDialog");
    }
}
