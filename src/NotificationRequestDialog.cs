/*
 * Shows a dialog asking to enable notifications, worded with the "nt_gift_hint" reward count.
 * Pressing Enter closes it, then after a short delay records that the request was shown, registers
 * local notifications and grants the hint reward.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class NotificationRequestDialog : AY_DialogView
{

    [SerializeField]
    private Text m_InfoText;

    public override void OnLoad(object args)
    {
        base.OnLoad(args);

        int giftHintCount = AY_Data.GetInt("appparams", "nt_gift_hint", ParamsUtils.GetDefault<int>("nt_gift_hint"));
        // A count of 1 or less uses the singular text.
        if (giftHintCount <= 1)
        {
            m_InfoText.text = string.Format(AY_Localization.GetText("NotificationRequest_Single"), giftHintCount);
        }
        else
        {
            m_InfoText.text = string.Format(AY_Localization.GetText("NotificationRequest_Plural"), giftHintCount);
        }
    }

    private void OnBtnEnterClick()
    {
        viewManager.CloseCurrDialogByDef();

        // The 0.6 second delay lets the dialog close before notifications are registered and hints
        // are added. The count is read again at that point.
        GameUtils.WaitForSecondsDo(0.6f, () =>
        {
            AY_Data.SetBool("eventrecorder", "NotificationRequestPop", true);
            AY_Notification.RegisterLocal();
            int giftHintCount = AY_Data.GetInt("appparams", "nt_gift_hint", ParamsUtils.GetDefault<int>("nt_gift_hint"));
            HintMgr.IncreaseHint(giftHintCount, 3, giftHintCount + "_0", 1f);
        });
    }
}
