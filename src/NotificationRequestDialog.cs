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

        int waitShareHintCount = AY_Data.GetInt("appparams", "nt_gift_hint", ParamsUtils.GetDefault<int>("nt_gift_hint"));
        if (waitShareHintCount <= 1)
        {
            m_InfoText.text = string.Format(AY_Localization.GetText("NotificationRequest_Single"), waitShareHintCount);
        }
        else
        {
            m_InfoText.text = string.Format(AY_Localization.GetText("NotificationRequest_Plural"), waitShareHintCount);
        }
    }

    private void OnBtnEnterClick()
    {
        viewManager.CloseCurrDialogByDef();

        GameUtils.WaitForSecondsDo(0.6f, () =>
        {
            AY_Data.SetBool("eventrecorder", "NotificationRequestPop", true);
            AY_Notification.RegisterLocal();
            int waitShareHintCount = AY_Data.GetInt("appparams", "nt_gift_hint", ParamsUtils.GetDefault<int>("nt_gift_hint"));
            HintMgr.IncreaseHint(waitShareHintCount, 3, waitShareHintCount + "_0", 1f);
        });
    }
}
