/*
 * Runs the dialog that offers extra hints for sharing to Twitter or Facebook. On load, each
 * platform's share button is shown only if the player record has no "shared" flag for that
 * platform, and the reward labels are filled from the "sa_gift_hint" parameter. A share click
 * blocks input, waits a frame, and calls ShareHelper. On success it hides that platform's button
 * after a delay and, if a reward is due, grants hints through HintMgr. On failure it re-enables
 * input.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class MoreHintDialog : AY_DialogView
{

	public GameObject FBShareMask;
	public GameObject FBSharebtn;

	public GameObject TwitterShareMask;
	public GameObject TwitterSharebtn;

    [SerializeField]
    private Text m_Share_FB_Gift;
    [SerializeField]
    private Text m_Share_TW_Gift;
    [SerializeField]
    private Text m_Info;

    /// <summary>
    /// Static, so every instance shares it. The value is used in seconds, both as the length of the
    /// input block and as the delay before the button is hidden and the hints are granted.
    /// </summary>
    private static float setBtnDelay = 1f;

    /// <summary>
    /// Both share buttons are switched off first and then turned back on one at a time from saved
    /// data, so a platform already shared never shows its button, not even briefly.
    /// </summary>
    public override void OnLoad(object args)
    {
        base.OnLoad(args);

		SetTWShareBtnEnable (false);
		SetFBShareBtnEnable (false);

		UpdateFBShareBtn ();
		UpdateTWShareBtn ();

		// update textview
		UpdateView();
    }

    private void OnBtnShopClick()
    {
        AY_ViewManager.main.CloseCurrDialog(AY_EffectType.None);
        AY_ViewManager.main.PopupDialogByDef("ShopDialog");
    }

	/// <summary>
	/// The work starts one frame after the click and input is blocked for setBtnDelay before
	/// ShareHelper is called. The callback then splits on success, which blocks input again and
	/// schedules the UI and reward steps, and on failure, which re-enables input at once.
	/// </summary>
	public void OnBtnShareTClick()
    {
        GameUtils.WaitForFramesDo(1, () =>
        {
            AY_ViewManager.main.SetDisable(setBtnDelay);
            ShareHelper.Share(ShareHelper.Platform.Twitter, true, (bool success, bool hasReward) =>
            {
                if (success)
                {
                    AY_ViewManager.main.SetDisable(setBtnDelay);
					// Input is blocked for the same setBtnDelay, so the button is swapped for its
					// mask only once the block has run.
					GameUtils.WaitForSecondsDo(setBtnDelay, () =>
					{
						SetTWShareBtnEnable(false);	
					});

                    if (hasReward)
                    {
						// The hint count is read again when the delayed reward fires rather than
						// captured earlier, so it uses the parameter value current at that moment.
						GameUtils.WaitForSecondsDo(setBtnDelay, () =>
						{
                            int waitShareHintCount = AY_Data.GetInt("appparams", "sa_gift_hint", ParamsUtils.GetDefault<int>("sa_gift_hint"));
                            HintMgr.IncreaseHint(waitShareHintCount, 3, waitShareHintCount + "_0", 0.017f);
						});
                    }
                }
                else
                {
                    AY_ViewManager.main.SetEnable();
                }
            });
        });
	}

	/// <summary>
	/// Follows the Twitter flow step for step for Facebook. The failure branch re-enables input
	/// through the dialog's own viewManager reference.
	/// </summary>
	public void OnBtnShareFClick()
    {
        GameUtils.WaitForFramesDo(1, () =>
        {
            AY_ViewManager.main.SetDisable(setBtnDelay);
            ShareHelper.Share(ShareHelper.Platform.Facebook, true, (bool success, bool hasReward) =>
            {
                if (success)
                {
                    AY_ViewManager.main.SetDisable(setBtnDelay);
					GameUtils.WaitForSecondsDo(setBtnDelay, () =>
					{
						SetFBShareBtnEnable(false);
					});

                    if (hasReward)
                    {
						GameUtils.WaitForSecondsDo(setBtnDelay, () =>
						{
                            int waitShareHintCount = AY_Data.GetInt("appparams", "sa_gift_hint", ParamsUtils.GetDefault<int>("sa_gift_hint"));
                            HintMgr.IncreaseHint(waitShareHintCount, 3, waitShareHintCount + "_0", 0.017f);
						});
                    }
                }
                else
                {
                    viewManager.SetEnable();
                }
            });
        });

    }

	/// <summary>
	/// The mask and the button are always set to opposite states, so only one of the two is
	/// visible.
	/// </summary>
	void SetTWShareBtnEnable(bool enabled)
	{
		TwitterShareMask.SetActive (!enabled);
		TwitterSharebtn.SetActive (enabled);
	}

	void SetFBShareBtnEnable(bool enabled)
	{
		FBShareMask.SetActive (!enabled);
		FBSharebtn.SetActive (enabled);
	}

	/// <summary>
	/// A missing "TwitterShare" record defaults to false, which leaves the button enabled.
	/// </summary>
	void UpdateTWShareBtn()
	{
		bool twShared = GameApp.player.GetMeData ("apprecorder", "TwitterShare", false);
		SetTWShareBtnEnable (!twShared);
	}

	void UpdateFBShareBtn()
	{
		bool fbShared = GameApp.player.GetMeData ("apprecorder", "FBShare", false);
		SetFBShareBtnEnable (!fbShared);
	}

    private void UpdateView()
    {
        int waitShareHintCount = AY_Data.GetInt("appparams", "sa_gift_hint", ParamsUtils.GetDefault<int>("sa_gift_hint"));
        // The singular text covers counts of 1 and also 0 or below; only 2 and up use the plural
        // string.
        if (waitShareHintCount <= 1)
        {
            m_Share_FB_Gift.text = string.Format(AY_Localization.GetText("MoreHints3_Single"), waitShareHintCount);
            m_Share_TW_Gift.text = string.Format(AY_Localization.GetText("MoreHints3_Single"), waitShareHintCount);
        } else
        {
            m_Share_FB_Gift.text = string.Format(AY_Localization.GetText("MoreHints3_Plural"), waitShareHintCount);
            m_Share_TW_Gift.text = string.Format(AY_Localization.GetText("MoreHints3_Plural"), waitShareHintCount);
        }

        // The info line shows the reward for sharing on both platforms. For example, an
        // "sa_gift_hint" of 3 is formatted as 6.
        m_Info.text = string.Format(AY_Localization.GetText("MoreHints1"), waitShareHintCount + waitShareHintCount);
    }
}
