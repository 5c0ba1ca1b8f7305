/*
 * Dialog whose single button closes it and starts a support email through RateHelper.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class SendEmailDialog : AY_DialogView
{
    private void OnBtnSendEmailWinClick()
    {
        viewManager.CloseCurrDialog();

        RateHelper.HandleEmailBtnClickedWithRate();
    }
}
